/*
 * Each frame copies the target's world x and/or y onto this object and leaves the other axis
 * alone. It does nothing while target is unset.
 */
using UnityEngine;

public class UIPositionFollower : MonoBehaviour
{
    public RectTransform target;
    public bool followX;
    public bool followY;

    private Vector3 pos;

    void Update()
    {
        if(target){
            pos = transform.position;
            if (followX){
                pos.x = target.transform.position.x;
            }
            if (followY){
                pos.y = target.transform.position.y;
            }
            transform.position = pos;
        }
    }
}
