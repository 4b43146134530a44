/*
 * Fault with no visible effect: DoAction only flips isOk, so a second call restores it.
 */
using UnityEngine;

public class DeviationInvisible : Deviation
{
    public bool isOk { get { return _isOk; } set { _isOk = value; } }
    private bool _isOk = true;

    public override void DoAction()
    {
        _isOk = !_isOk;
    }
}
