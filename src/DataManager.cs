/*
 * Keeps the program's tasks and users in static lists and is where tasks are added, replaced or
 * deleted. SetTask dispatches on ModifyFlag and then calls UpdateMyData, which rebuilds the table
 * of used ids, picks the next free id, re-resolves the current user against UserList and pushes
 * the filtered list to the view through DataFilter.UpdateData. FileIO hands loaded lists in
 * through UpdateMyData and receives these same lists in QuickSave and SaveToCSV.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Shape of the .gta save written and read by JsonUtility; both lists are public fields so they are
/// serialized.
/// </summary>
[System.Serializable]
public class GanttSave
{
    public List<UserData> UserList = new List<UserData>();
    public List<TaskData> TaskList = new List<TaskData>();
    public GanttSave()
    {
        UserList = new List<UserData>();
        TaskList = new List<TaskData>();
    }
    /// <summary>
    /// Keeps the given list references, so the save shares them with the caller.
    /// </summary>
    public GanttSave(List<UserData> users, List<TaskData> tasks)
    {
        UserList = users;
        TaskList = tasks;
    }
}

[System.Serializable]
public class TaskData
{
    public int id = -1;
    public string name = "Unnamed Task";
    public UserData owner = new UserData();
    public int start;
    /// <summary>
    /// end is stored through duration: setting end 10 on a task with start 3 gives duration 7, and
    /// a value below start is ignored.
    /// </summary>
    public int end
    {
        get
        {
            return start + duration;
        }
        set
        {
            if (value >= start)
                duration = value - start;
            return;
        }
    }
    public int duration;
    public int cost;
}

[System.Serializable]
public class UserData
{
    public string name = "unknown";
    public string password = "";
    public bool isHost = false;
}
public class DataManager
{
    /// <summary>
    /// Only Add and Delete have their own branch in SetTask; Replace and Error both reach
    /// ReplaceTask.
    /// </summary>
    public enum ModifyFlag
    {
        Replace = 0,
        Add = 1,
        Delete = 2,
        Error = 3
    }

    public static List<TaskData> TaskList = new List<TaskData>();
    public static List<UserData> UserList = new List<UserData>();

    // data id
    static List<bool> IDAvailable = new List<bool>();
    /// <summary>
    /// nextFreeID is the id AddTask gives the next task; IDAvailable holds one flag per id, true
    /// meaning unused.
    /// </summary>
    static int nextFreeID = 0;

    public static void QuickSave()
    {
        Debug.Log("Quick save: " + TaskList.Count + " tasks, " + UserList.Count + " users.");
        FileIO.WriteFiles(in TaskList, in UserList);
    }

    public static void SaveToCSV()
    {
        Debug.Log("CSV save: " + TaskList.Count + " tasks, " + UserList.Count + " users.");
        FileIO.WriteFilesCSV(in TaskList, in UserList);
    }

    // when load from files, update data
    public static void UpdateMyData(List<TaskData> tasks, List<UserData> users)
    {
        // The lists are taken by reference, not copied, so FileIO and DataManager work on the same
        // objects.
        TaskList = tasks;
        UserList = users;
        UpdateIDAvailable();
        UpdateCurrentUser();

        // then update data on gant panel
        DataFilter.UpdateData();
    }
    public static void UpdateMyData()
    {
        UpdateIDAvailable();
        UpdateCurrentUser();

        // then update data on gant panel
        DataFilter.UpdateData();
    }

    public static TaskData GetTask(int id)
    {
        foreach (TaskData task in TaskList)
        {
            if (task.id == id)
                return task;
        }
        return null;
    }

    /// <summary>
    /// Add always returns true; Delete and Replace return whether the id was found. The view is
    /// refreshed whether or not the change succeeded.
    /// </summary>
    public static bool SetTask(int id, TaskData data, ModifyFlag flag)
    {
        bool result = true;

        switch (flag)
        {
            case ModifyFlag.Add:
                AddTask(data);
                break;

            case ModifyFlag.Delete:
                result = DeleteTask(id);
                break;

            default:
                result = ReplaceTask(id, data);
                break;
        }

        UpdateMyData();
        return result;
    }

    // data ID
    static int UpdateFreeID()
    {
        // Returns the lowest id still flagged free, or Count when none is; e.g. [false, true,
        // false] gives 1 and [false, false] gives 2.
        for (int i = 0; i < IDAvailable.Count; i++)
        {
            if (IDAvailable[i] == true)
            {
                nextFreeID = i;
                return i;
            }
        }
        nextFreeID = IDAvailable.Count;
        Debug.Log($"nextFreeID: {nextFreeID}");
        return IDAvailable.Count;
    }
    static bool UpdateIDAvailable()
    {
        // reflash list
        for (int i = 0; i < TaskList.Count; i++)
        {
            // deltaSize is how many flags to append so index id exists; with Count 2 and id 4 it
            // is 3, adding indices 2, 3 and 4.
            int deltaSize = TaskList[i].id - IDAvailable.Count + 1;
            if (TaskList[i].id >= IDAvailable.Count)
            {
                for (int j = 0; j < deltaSize; j++)
                {
                    IDAvailable.Add(true);
                }
            }
            // Marks each id in TaskList as used; e.g. ids 0 and 2 on an empty table give [false,
            // true, false], so the next free id is 1.
            IDAvailable[TaskList[i].id] = false;
        }
        string log = "[ ";
        for (int i = 0; i < IDAvailable.Count; i++)
        {
            log += IDAvailable[i] + ",";
        }
        log += " ]";
        Debug.Log("ID available: " + log);

        // find a new id
        if (UpdateFreeID() == IDAvailable.Count)
            return false;
        else
            return true;
    }

    // user list
    static void UpdateCurrentUser()
    {
        // this means that the user list is empty...
        if (UserList.Count <= 0)
        {
            UserAuthorization.currentUser = null;
            return;
        }

        // this means that we have unloaded the save is or from that file, the user is null
        if (UserAuthorization.currentUser == null)
        {
            UserAuthorization.currentUser = UserList[0];
            return;
        }

        // check if current user still exist
        foreach (UserData user in UserList)
        {
            // Users are matched by name and the object from UserList is taken, so after a reload
            // the current user points into the new list.
            if (user.name == UserAuthorization.currentUser.name)
            {
                UserAuthorization.currentUser = user;
                return;
            }
        }

        // otherwize, use user0 as the current user
        UserAuthorization.currentUser = UserList[0];
    }

    // modify operations
    // add new task
    static void AddTask(TaskData task)
    {
        // nextFreeID comes from the last UpdateIDAvailable; the call right after the add marks
        // this id as used and moves nextFreeID on.
        task.id = nextFreeID;
        TaskList.Add(task);
        UpdateIDAvailable();

        Debug.Log("Add task: " + task.name + " with id: " + task.id);
    }

    // delete task
    static bool DeleteTask(int id)
    {
        for (int i = 0; i < TaskList.Count; i++)
        {
            if (TaskList[i].id == id)
            {
                TaskList.RemoveAt(i);
                UpdateIDAvailable();

                Debug.Log("Delete task with id: " + id);
                return true;
            }
        }

        Debug.Log("Fail to delete task with id: " + id);
        return false;
    }

    // replace task data
    static bool ReplaceTask(int id, TaskData task)
    {
        // The id is written into the incoming object before the search, so it carries the id even
        // when no task matches and false is returned.
        task.id = id;
        for (int i = 0; i < TaskList.Count; i++)
        {
            if (TaskList[i].id == id)
            {
                TaskList[i] = task;

                Debug.Log("Replace task: " + task.name + " with id: " + task.id);
                return true;
            }
        }

        return false;
    }

}
