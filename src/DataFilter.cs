/*
 * Holds the current filter as static state and applies it to DataManager.TaskList. FilterHandler
 * sets filtType, Comparator, filtString and filtNumber and then calls UpdateData, which filters a
 * copy of the task list, hands it to AllTasksManager and widens the chart to the latest end day.
 * ModifyTask sits in front of DataManager.SetTask and refuses deletes and replacements unless the
 * current user owns the task or is host. Since DataManager.UpdateMyData ends by calling
 * UpdateData, the filter is reapplied after every edit and load.
 */
using System.Collections.Generic;
using UnityEngine;


public class DataFilter
{
    /// <summary>
    /// filtString is read only for TaskName and Owner, filtNumber only for the numeric attributes.
    /// </summary>
    public static TargetAttributeType filtType = TargetAttributeType.None;
    public static ComparatorType Comparator = ComparatorType.Equal;
    public static string filtString = "task";
    public static int filtNumber = 0;

    /// <summary>
    /// Returns false when the id is not found or the ownership check fails, otherwise what SetTask
    /// reports. Add skips the check, so any user can add a task.
    /// </summary>
    public static bool ModifyTask(int id, TaskData data, DataManager.ModifyFlag flag)
    {
        if (flag == DataManager.ModifyFlag.Delete || flag == DataManager.ModifyFlag.Replace)
        {
            TaskData temp = DataManager.GetTask(id);
            if (temp == null) return false;
            // Ownership is matched by name, not by object; e.g. a task owned by a user named A may
            // be changed by A or by any host, but not by a non-host B.
            if (temp.owner.name == UserAuthorization.currentUser.name ||
                UserAuthorization.currentUser.isHost == true)
            {
                // that's ok
            }
            else
            {
                return false;
            }
        }



        return DataManager.SetTask(id, data, flag);
    }

    public static void UpdateData()
    {
        // firstly, filt
        List<TaskData> filtedList = GetData();

        // next, send to AllTasksManager
        AllTasksManager.Instance.UpdateData(filtedList);

        // next, find the max date
        int maxday = 20;
        // The block count starts at 20 and grows to the latest end day; tasks ending on days 12
        // and 35 give 35, and tasks that all end by day 20 give 20.
        foreach (TaskData temp in filtedList)
        {
            if (temp.end > maxday)
                maxday = temp.end;
        }
        // This is set after AllTasksManager.UpdateData has already rebuilt with the old size, so
        // the new size reaches the bars when AllTasksManager.Update sees size_Block change on the
        // next frame.
        AllTasksManager.Instance.size_Block = maxday;
    }

    /// <summary>
    /// Removes every entry that fails the filter from a copy of the list; each loop runs from the
    /// end so RemoveAt does not shift entries still to be checked.
    /// </summary>
    public static List<TaskData> GetData()
    {
        // Only the list is new; its TaskData objects are the ones DataManager holds, so editing a
        // returned task changes stored data.
        List<TaskData> resultTask = new List<TaskData>(DataManager.TaskList);

        switch (filtType)
        {
            case TargetAttributeType.None:
                return resultTask;

            case TargetAttributeType.TaskName:
                for (int i = resultTask.Count - 1; i >= 0; i--)
                {
                    // Contains is case-sensitive, and an empty filtString matches every name.
                    if (!resultTask[i].name.Contains(filtString))
                    {
                        resultTask.RemoveAt(i);
                    }
                }
                return resultTask;

            case TargetAttributeType.Owner:
                for (int i = resultTask.Count - 1; i >= 0; i--)
                {
                    // Matches on the owner's name with the same case-sensitive substring rule.
                    if (!resultTask[i].owner.name.Contains(filtString))
                    {
                        resultTask.RemoveAt(i);
                    }
                }
                return resultTask;

            case TargetAttributeType.ID:
                // Equal keeps ids equal to filtNumber, GreaterEqual keeps ids at or above it, and
                // any other comparator keeps ids at or below it; e.g. filtNumber 3 in the last
                // branch keeps ids 0 to 3.
                if (Comparator == ComparatorType.Equal)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].id != filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else if (Comparator == ComparatorType.GreaterEqual)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].id < filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].id > filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                return resultTask;

            // The same three comparisons applied to the start day.
            case TargetAttributeType.Start:
                if (Comparator == ComparatorType.Equal)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].start != filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else if (Comparator == ComparatorType.GreaterEqual)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].start < filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].start > filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                return resultTask;

            // Deadline compares the derived end, start plus duration; a task starting on day 2 and
            // lasting 5 days has end 7 and passes GreaterEqual 7.
            case TargetAttributeType.Deadline:
                if (Comparator == ComparatorType.Equal)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].end != filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else if (Comparator == ComparatorType.GreaterEqual)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].end < filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].end > filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                return resultTask;

            // The same three comparisons applied to the duration.
            case TargetAttributeType.Duration:
                if (Comparator == ComparatorType.Equal)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].duration != filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else if (Comparator == ComparatorType.GreaterEqual)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].duration < filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].duration > filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                return resultTask;

            // The same three comparisons applied to the cost.
            case TargetAttributeType.Cost:
                if (Comparator == ComparatorType.Equal)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].cost != filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else if (Comparator == ComparatorType.GreaterEqual)
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].cost < filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    for (int i = resultTask.Count - 1; i >= 0; i--)
                    {
                        if (resultTask[i].cost > filtNumber)
                        {
                            resultTask.RemoveAt(i);
                        }
                    }
                }

                return resultTask;
        }


        // Reached only for an enum value with no case, which returns the unfiltered copy.
        return resultTask;
    }
}
