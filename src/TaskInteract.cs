/*
 * Opens the edit panel for the TaskManager two parents above this clicked object.
 */
using UnityEngine;

public class TaskInteract : MonoBehaviour
{
    public void OnClicked()
    {
        EditHandler.Instance.OnBtnShow(transform.parent.parent.GetComponent<TaskManager>().taskData);
    }

    void Update()
    {
        
    }
}
