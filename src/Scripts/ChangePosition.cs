/*
 * Lowers the referenced parent transform by 0.4 world units once at Start, keeping x and z, so a y
 * of 1.0 becomes 0.6.
 */
using UnityEngine;

public class ChangePosition : MonoBehaviour
{
    [SerializeField] Transform parentTransform;
    // Start is called before the first frame update
    void Start()
    {
        ChangeYPosition();
    }

    private void ChangeYPosition()
    {

        float newPosY = parentTransform.position.y;

        newPosY -= 0.4f;

        parentTransform.position = new Vector3(parentTransform.position.x, newPosY, parentTransform.position.z);

    }

}
