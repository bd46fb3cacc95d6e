/*
 * A MonoBehaviour whose OpenDialog method has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public class FileIOGUI : MonoBehaviour
{
    public void OpenDialog()
    {
    }
}
