/*
 * Turns on the edit, notification and create-user objects as soon as this component wakes.
 */
using UnityEngine;

public class Waker : MonoBehaviour
{
    public GameObject EditHandler;
    public GameObject NotifyPanel;
    public GameObject CreateUserHandlerPanel;


    void Awake()
    {
        EditHandler.SetActive(true);
        NotifyPanel.SetActive(true);
        CreateUserHandlerPanel.SetActive(true);
    }
}
