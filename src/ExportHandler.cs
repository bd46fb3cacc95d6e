/*
 * Backs the export panel: each export button stores the typed path in FileIO.FilePath and then
 * saves all tasks and users through DataManager, as JSON to the path plus .gta or as CSV to the
 * path plus .csv, and hides the panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ExportHandler : MonoBehaviour
{
    public TMP_InputField FilePathInput;

    public void OnBtnExport_CSV()
    {
        // 设置路径
        FileIO.FilePath = FilePathInput.text;

        // 保存为CSV
        DataManager.SaveToCSV();

        // 隐藏自己
        gameObject.SetActive(false);
    }

    public void OnBtnExport()
    {
        // 设置路径
        FileIO.FilePath = FilePathInput.text;

        // 调用快速保存
        DataManager.QuickSave();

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
