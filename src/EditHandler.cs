/*
 * Backs the edit panel: OnBtnShow checks that the signed-in user may edit the task, loads it into
 * the inputs and opens. OnBtnSave sends a replacement built from the inputs and OnBtnDelete a
 * delete request, both through DataFilter.ModifyTask, which checks ownership again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class EditHandler : MonoBehaviour
{
    public static EditHandler Instance;
    TaskData editingData = new TaskData();

    public TMP_InputField TaskNameInput;
    public TMP_InputField OwnerInput;
    public TMP_InputField StartDayInput;
    public TMP_InputField DurationInput;
    public TMP_InputField BudgetInput;

    private void Awake()
    {
        // 实现单例
        if (Instance == null)
        {
            Instance = this;
            gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("Instance fight error~");
        }
    }

    /// <summary>
    /// Deletes by editingData.id, which OnBtnShow loaded; the panel closes whatever ModifyTask
    /// returns.
    /// </summary>
    public void OnBtnDelete()
    {
        // 调用接口Delete
        DataFilter.ModifyTask(editingData.id, editingData, DataManager.ModifyFlag.Delete);

        // 隐藏自己
        gameObject.SetActive(false);
    }

    public void OnBtnSave()
    {
        // 调用接口Replace
        editingData.name = TaskNameInput.text;
        // editingData is the object passed to OnBtnShow, which is the one held in
        // DataManager.TaskList, so these assignments already change the stored task; a failed
        // parse writes 0.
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
        // The replacement is a new object with the same owner; ReplaceTask gives it editingData.id
        // and puts it in that list slot.
        TaskData editD = new TaskData();
        editD.name = editingData.name;
        editD.start = editingData.start;
        editD.duration = editingData.duration;
        editD.cost = editingData.cost;
        editD.owner = editingData.owner;
        DataFilter.ModifyTask(editingData.id, editD, DataManager.ModifyFlag.Replace);

        // 隐藏自己
        gameObject.SetActive(false);
    }

    public void OnBtnCancel()
    {
        // 隐藏自己
        gameObject.SetActive(false);
    }

    public void OnBtnShow(TaskData data) 
    {
        // && binds tighter than ||, so this refuses when there is no user, or when a non-host
        // user's name differs from the task owner's.
        if (UserAuthorization.currentUser == null || !UserAuthorization.currentUser.isHost && UserAuthorization.currentUser.name != data.owner.name)
        {
            NotificationHandler.Instance.ShowPanel("You cannot modify the task owned by other users.", "Unauthorized", false);
            return;
        }

        // 更新Input框
        editingData = data;

        TaskNameInput.text = data.name;
        OwnerInput.text = data.owner.name;
        StartDayInput.text = data.start.ToString();
        DurationInput.text = data.duration.ToString();
        BudgetInput.text = data.cost.ToString();

        // 打开自己
        gameObject.SetActive(true);
    }

}
