/*
 * One entry: a lookup key and its fi, en and sv texts.
 */
using System;
using UnityEngine;
[Serializable]
public class LocalizationItem
{
    public string key;
    [TextArea(1, 20)]
    public string fi;
    [TextArea(1,20)]
    public string en;
    [TextArea(1, 20)]
    public string sv;
}
