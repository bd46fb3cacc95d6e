/*
 * Reads and writes tasks and users on disk, either as a JsonUtility save named path plus .gta or
 * as a CSV named path plus .csv. Each load replaces the static lists and passes them to
 * DataManager.UpdateMyData, which refreshes the view; saves take DataManager's lists and keep the
 * same references. FilePath holds the last path without extension, and the overloads without a
 * path reuse it. The CSV reader keeps DataManager's user list and creates a user for any unknown
 * owner name.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class FileIO
{
    [SerializeField]
    private static List<TaskData> TaskList = new List<TaskData>();
    [SerializeField]
    public static List<UserData> UserList = new List<UserData>();

    public const string subTitle = ".gta";

    public static string FilePath = "";

    /// <summary>
    /// Returns the user with this exact name, or adds a new one with that name and a fixed default
    /// password to UserList; during a CSV load that list is DataManager.UserList itself.
    /// </summary>
    public static UserData FindUser(string name)
    {
        foreach (UserData user in UserList)
        {
            if (user.name == name)
                return user;
        }

        UserData user2 = new UserData();
        user2.name = name;
        user2.password = "1234";
        UserList.Add(user2);

        return user2;
    }
    /// <summary>
    /// Writes an empty save, then hands the empty lists to DataManager, which clears the tasks,
    /// users and current user.
    /// </summary>
    public static void CreatFiles(string path)
    {
        TaskList = new List<TaskData>();
        UserList = new List<UserData>();

        string my_New_Json = JsonUtility.ToJson(new GanttSave(UserList, TaskList));
        File.WriteAllText(path + subTitle, my_New_Json);

        FilePath = path;

        // next: call interface from the game
        InteruptDataManager();

        Debug.Log("Create new empty save at: " + path + subTitle);
    }
    // 调用接口向DataManager传入当前数据
    // 我们滥用接口，让FileIO传输它读回来的文件到DataManager
    public static void InteruptDataManager()
    {
        DataManager.UpdateMyData(TaskList, UserList);
    }

    /// <summary>
    /// Returns false only when the file is missing; other read or parse errors are not caught here.
    /// path is given without the .gta extension.
    /// </summary>
    public static bool ReadFiles(string path)
    {
        string all_File_Path = path + subTitle;

        // Read the json from the file into a string
        string dataAsJson = "";
        try
        {
            dataAsJson = File.ReadAllText(all_File_Path);
        }
        catch (FileNotFoundException)
        {
            return false;
        }

        // Pass the json to JsonUtility, and tell it to create a GanttSave object from it
        GanttSave my_Saved_Gantt = JsonUtility.FromJson<GanttSave>(dataAsJson);
        TaskList = my_Saved_Gantt.TaskList;
        UserList = my_Saved_Gantt.UserList;
        FilePath = path;

        // next: call interface from the game
        InteruptDataManager();

        // Runs after DataManager has re-resolved the current user, so the dropdown lists the
        // loaded users.
        UserSwitchHandler.Instance.UpdateDropdown();

        Debug.Log("Load save from: " + path + subTitle);
        return true;
    }

    public static bool ReadFiles()
    {
        return ReadFiles(FilePath);
    }

    // save the current Gantt infos to specific file
    public static bool WriteFiles(string path, in List<TaskData> datas, in List<UserData> users)
    {
        // Keeps the caller's lists, which for QuickSave are DataManager's own.
        TaskList = datas;
        UserList = users;

        string my_New_Json = JsonUtility.ToJson(new GanttSave(UserList, TaskList));
        File.WriteAllText(path + subTitle, my_New_Json);

        FilePath = path;

        Debug.Log("Save current file to: " + path + subTitle);
        return true;
    }
    public static bool WriteFiles(in List<TaskData> datas, in List<UserData> users)
    {
        return WriteFiles(FilePath, in datas, in users);
    }

    // read from CSV files
    public static bool ReadFilesCSV(string path)
    {
        // path is given without the .csv extension, and only a missing file returns false.
        string fileNameStr = path + ".csv";

        string[] lines;
        try
        {
            lines = File.ReadAllLines(fileNameStr);
        }
        catch (FileNotFoundException)
        {
            return false;
        }

        TaskList = new List<TaskData>();
        // Users are not stored in the CSV, so the current user list is kept and FindUser extends
        // it.
        UserList = DataManager.UserList;

        // Index 0 is the header line and is skipped.
        for (int i = 1; i < lines.Length; i++)
        {
            // basic data
            string[] psrInfo = SplitCSV(lines[i]);
            TaskData task = new TaskData();

            // check if all info is presented
            if (psrInfo.Length >= 7 && int.TryParse(psrInfo[1], out _) && int.TryParse(psrInfo[3], out _) && int.TryParse(psrInfo[5], out _) && int.TryParse(psrInfo[6], out _))
            {
                // Columns are name, id, owner, start, deadline, duration, cost; the deadline is
                // not read because end derives from start and duration. E.g.
                // Build,4,lead,2,7,5,300 gives id 4, start 2, duration 5, cost 300. Rows with
                // fewer than 7 fields or a non-number in those four columns are dropped.
                task.name = psrInfo[0];
                task.id = int.Parse(psrInfo[1]);
                task.owner = FindUser(psrInfo[2]);
                task.start = int.Parse(psrInfo[3]);
                task.duration = int.Parse(psrInfo[5]);
                task.cost = int.Parse(psrInfo[6]);

                TaskList.Add(task);
            }
        }
        FilePath = path;

        // next: tell the game
        InteruptDataManager();

        // 刷新dropdown
        UserSwitchHandler.Instance.UpdateDropdown();
        Debug.Log("Load CSV from: " + path + ".csv");
        return true;
    }
    public static bool ReadFilesCSV()
    {
        return ReadFilesCSV(FilePath);
    }

    // save as CSV
    public static bool WriteFilesCSV(string path, in List<TaskData> datas, in List<UserData> users)
    {
        TaskList = datas;
        UserList = users;

        List<string> outputStr = new List<string>();
        outputStr.Add("Task Name,ID,Leader,Start time,Deadline,Total time,Budget");
        foreach (TaskData task in datas)
        {
            // Only text fields go through ToCSV; the fifth column is end, start plus duration.
            string str = ToCSV(task.name) + "," +
                task.id + "," +
                ToCSV(task.owner.name) + "," +
                task.start + "," +
                task.end + "," +
                task.duration + "," +
                task.cost;
            outputStr.Add(str);
        }
        // Unlike WriteFiles, this does not update FilePath.
        File.WriteAllLines(path + ".csv", outputStr);
        return true;
    }
    public static bool WriteFilesCSV(in List<TaskData> datas, in List<UserData> users)
    {
        return WriteFilesCSV(FilePath, in datas, in users);
    }

    // a text with a comma or a quote goes in quotes, its quotes doubled
    static string ToCSV(string text)
    {
        // E.g. say "hi", you becomes "say ""hi"", you" while plain text is returned as it is.
        if (text.IndexOf(',') < 0 && text.IndexOf('"') < 0)
            return text;
        return "\"" + text.Replace("\"", "\"\"") + "\"";
    }

    // split a CSV line at the commas outside quotes
    static string[] SplitCSV(string line)
    {
        List<string> fields = new List<string>();
        string field = "";
        bool quoted = false;
        // A quote starts quoting only at the start of a field, a doubled quote inside quotes
        // yields one quote, and a comma splits only outside quotes; e.g. "a,b",c gives a,b and c.
        for (int i = 0; i < line.Length; i++)
        {
            if (line[i] == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
                field += line[i++];
            else if (line[i] == '"' && (quoted || field.Length == 0))
                quoted = !quoted;
            else if (line[i] == ',' && !quoted)
            {
                fields.Add(field);
                field = "";
            }
            else
                field += line[i];
        }
        // The last field is always added, so an empty line gives one empty field and a trailing
        // comma gives an empty last field.
        fields.Add(field);
        return fields.ToArray();
    }
}
