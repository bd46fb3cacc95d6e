/*
 * Turns the list of TaskData into scene objects: one TaskPrefab instance per task as a child of
 * this object, and one DetailPrefab row per task under DetailListTransform. DataFilter pushes a
 * new list through UpdateData, which copies it and rebuilds both views at once. Update also polls
 * the task count and size_Block, so a change in either is rebuilt on the next frame. Instances are
 * reused by index: the i-th object shows taskDatas[i], surplus ones are destroyed from the end and
 * missing ones are instantiated.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AllTasksManager : MonoBehaviour
{
    // 这个类负责将Data转在显示上
    // 包括了甘特图的生成、detail界面的生成

    public static AllTasksManager Instance;
    public GameObject TaskPrefab;
    public GameObject DetailPrefab;
    public Transform DetailListTransform;

    public List<TaskData> taskDatas = new List<TaskData>();
    public int size_Block = 15;

    // instances
    List<GameObject> TaskInstances = new List<GameObject>();
    List<GameObject> DetailInstances = new List<GameObject>();

    int size_Task_temp = 0;
    int size_Detail_temp = 0;
    int size_Block_temp = 0;

    /// <summary>
    /// Keeps the first instance as Instance; a second one only logs an error, stays alive and does
    /// not replace it.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("component AllTasksManager is a static class!");
        }
    }

    /// <summary>
    /// Copies the entries into taskDatas instead of keeping the caller's list, so later changes to
    /// that list do not reach the view until the next call.
    /// </summary>
    public void UpdateData(List<TaskData> newData)
    {
        taskDatas.Clear();
        foreach (TaskData item in newData)
        {
            taskDatas.Add(item);
        }
        RefreshAll();
    }

    void Update()
    {
        // Only the count and block size are compared, so edits that keep the same number of tasks
        // are shown only through RefreshAll.
        if (size_Task_temp != taskDatas.Count || size_Block_temp != size_Block)
            RefreshTasks();

        if (size_Detail_temp != taskDatas.Count)
            RefreshDetails();
    }

    public void RefreshAll()
    {
        RefreshTasks();
        RefreshDetails();
    }

    /// <summary>
    /// Without a prefab it returns before caching the count, so Update calls it again every frame.
    /// </summary>
    public void RefreshTasks()
    {
        // 如果没有预制体
        if (TaskPrefab == null)
            return;

        // 更新当前task的数量
        size_Task_temp = taskDatas.Count;

        // 删除采集列表中多余的实例
        for (int i = TaskInstances.Count - 1; i >= taskDatas.Count; i--)
        {
            // 从列表中移除
            GameObject temp_removed = TaskInstances[i];
            // Walking down from the end keeps index i valid; e.g. 5 instances and 3 tasks destroys
            // index 4, then index 3.
            TaskInstances.Remove(temp_removed);
            // 销毁
            Destroy(temp_removed);
        }

        // 添加新的实例直到它们的数量等于taskDatas列表的数量
        for (int i = 0; i < taskDatas.Count; i++)
        {
            // 如果超出了列表的数量，则添加新的实例
            if (i >= TaskInstances.Count)
            {
                GameObject temp_new = Instantiate(TaskPrefab, transform);
                TaskInstances.Add(temp_new);
            }
            // 更新数据，并Refresh
            TaskInstances[i].GetComponent<TaskManager>().taskData = taskDatas[i];
            TaskInstances[i].GetComponent<TaskManager>().RefreshTaskInstance();

            // 更新任务板的尺寸
            TaskInstances[i].GetComponent<TaskManager>().size = size_Block;
        }

        // double check everything is well
        size_Block_temp = size_Block;
        // The size is written to every instance once more after the loop and cached in
        // size_Block_temp, which Update compares against to detect a later change.
        for (int i = 0; i < TaskInstances.Count; i++)
        {
            TaskInstances[i].GetComponent<TaskManager>().size = size_Block;
        }
    }

    public void RefreshDetails()
    {
        if (DetailPrefab == null || DetailListTransform == null)
            return;

        size_Detail_temp = taskDatas.Count;

        // 删除采集列表中多余的实例
        for (int i = DetailInstances.Count - 1; i >= taskDatas.Count; i--)
        {
            // 从列表中移除
            GameObject temp_removed = DetailInstances[i];
            DetailInstances.Remove(temp_removed);
            // 销毁
            Destroy(temp_removed);
        }

        // 添加新的实例直到它们的数量等于taskDatas列表的数量
        for (int i = 0; i < taskDatas.Count; i++)
        {
            // 如果超出了列表的数量，则添加新的实例
            if (i >= DetailInstances.Count)
            {
                GameObject temp_new = Instantiate(DetailPrefab, DetailListTransform);
                DetailInstances.Add(temp_new);
            }
            // 更新数据
            DetailInstances[i].GetComponent<DetailManager>().taskData = taskDatas[i];
        }
        // Forces the layout group to place new or removed rows in this frame instead of waiting
        // for the next layout pass.
        LayoutRebuilder.ForceRebuildLayoutImmediate(DetailListTransform.GetComponent<RectTransform>());
    }


}
