/*
 * Backs the import panel: each button loads the typed path, without extension, as a .gta save or a
 * .csv that replaces the current data, then hides the panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ImportHandler : MonoBehaviour
{
    public TMP_InputField FilePathInput;

    /// <summary>
    /// The result is ignored, so a missing file leaves the data unchanged and still closes the
    /// panel.
    /// </summary>
    public void OnBtnImport_CSV()
    {
        // 如果能读到文件，就覆盖
        FileIO.ReadFilesCSV(FilePathInput.text);

        // 隐藏自己
        gameObject.SetActive(false);
    }
    public void OnBtnImport()
    {
        // 如果能读到文件，就覆盖
        FileIO.ReadFiles(FilePathInput.text);

        // 隐藏自己
        gameObject.SetActive(false);
    }

    public void OnBtnCancel()
    {
        // 隐藏自己
        gameObject.SetActive(false);
    }

    public void OnBtnShow() 
    {
        // 打开自己
        gameObject.SetActive(true);
    }
}
