/*
 * Backs the new-task panel: OnBtnShow sets the owner to the signed-in user and opens the panel,
 * and OnBtnCreate reads the inputs and adds the task through DataFilter.ModifyTask before hiding
 * it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CreateHandler : MonoBehaviour
{
    TaskData editingData = new TaskData();

    public TMP_InputField TaskNameInput;
    public TMP_InputField OwnerInput;
    public TMP_InputField StartDayInput;
    public TMP_InputField DurationInput;
    public TMP_InputField BudgetInput;

    public void OnBtnCreate()
    {
        // 设置数据，添加任务
        editingData.name = TaskNameInput.text;
        // A failed parse still writes 0 into the field, so a blank or non-numeric box gives 0.
        if (!int.TryParse(StartDayInput.text, out editingData.start))
        {
            Debug.Log("Parse Faild...");
        }
        if (!int.TryParse(DurationInput.text, out editingData.duration))
        {
            Debug.Log("Parse Faild...");
        }
        if (!int.TryParse(BudgetInput.text, out editingData.cost))
        {
            Debug.Log("Parse Faild...");
        }
        // A fresh object is added each time because DataManager stores this reference and writes
        // its id into it; reusing editingData would place one object in the list twice.
        TaskData editD = new TaskData();
        editD.name = editingData.name;
        editD.start = editingData.start;
        editD.duration = editingData.duration;
        editD.cost = editingData.cost;
        editD.owner = editingData.owner;
        // The id argument is not used for Add; DataManager assigns the next free id.
        DataFilter.ModifyTask(editingData.id, editD, DataManager.ModifyFlag.Add);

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
        editingData.owner = UserAuthorization.currentUser;
        OwnerInput.text = editingData.owner.name;

        // 打开自己
        gameObject.SetActive(true);
    }
}
