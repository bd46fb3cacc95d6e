/*
 * Passes a button click to the TaskManager on this object's grandparent.
 */
using UnityEngine;

public class TaskBtnHandler : MonoBehaviour
{
    public void OnClick()
    {
        transform.parent.parent.GetComponent<TaskManager>().OnTaskClicked();
    }
}
