/*
 * Drives the planner as a user would, through Program.Run's text commands, and checks both what
 * "show" prints and the static data held by DataManager, UserAuthorization and DataFilter. Those
 * statics outlive a test, so the constructor resets them and reloads the scene before each test.
 * Tests run one at a time because they share these statics and the redirected error stream. Small
 * helpers bundle the command sequences for common steps, a few tests call the data classes
 * directly with no UI, and files go to a temporary directory of the test's own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scene that example/ builds and drives it with the commands that a user types.
public class PlannerTests
{
    /// <summary>
    /// Collects standard error, where Program and the engine print exceptions and the scripts' logs
    /// end up; one test looks here for the budget parse message.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own temporary directory.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Statics survive from one test to the next, so each is put back before Load builds a new
    /// scene; private counters are reached by reflection, and currentUser starts as an empty
    /// UserData rather than null.
    /// </summary>
    public PlannerTests()
    {
        AllTasksManager.Instance = null;
        CreateUserHandler.Instance = null;
        EditHandler.Instance = null;
        NotificationHandler.Instance = null;
        UserSwitchHandler.Instance = null;
        DataManager.TaskList = new List<TaskData>();
        DataManager.UserList = new List<UserData>();
        typeof(DataManager).GetField("IDAvailable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<bool>());
        typeof(DataManager).GetField("nextFreeID", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        UserAuthorization.currentUser = new UserData();
        DataFilter.filtType = TargetAttributeType.None;
        FileIO.UserList = new List<UserData>();
        // Set before Load, so errors from the first frames are captured too.
        Console.SetError(log);
        Program.Load();
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    static string Show() => Program.Run("show");

    /// <summary>
    /// Matches on the trimmed start, so the prefix "Bar:" finds "    Bar: x 60 width 150" at any
    /// depth.
    /// </summary>
    static string[] Lines(string shown, string start) => shown.Split('\n').Where(l => l.TrimStart().StartsWith(start)).ToArray();

    static void FirstUser() => Do("type CreateUserPanel/FirstCreatePanel/FirstUserNameInput ann",
        "type CreateUserPanel/FirstCreatePanel/FirstPasswordInput pw", "click CreateUserPanel OnFirstBtnCreate");

    /// <summary>
    /// The dropdown lists the users and then "+ New User", so the index equal to the user count
    /// picks that last entry: with only ann, this is "pick UserSwitch 1".
    /// </summary>
    static void NewUser(string name) => Do("pick UserSwitch " + DataManager.UserList.Count,
        "type CreateUserPanel/NormalCreatePanel/UserNameInput " + name, "type CreateUserPanel/NormalCreatePanel/PasswordInput pb",
        "click CreateUserPanel OnBtnCreate");

    /// <summary>
    /// The notification that follows a sign-in is dismissed, so the next step starts with no panel
    /// open.
    /// </summary>
    static void SignIn(int option, string password) => Do("pick UserSwitch " + option,
        "type SignInPanel/PasswordInput " + password, "click SignInPanel OnBtnSubmit", "click NotificationPanel OnBtnOK");

    /// <summary>
    /// OwnerInput is left as OnBtnShow fills it, with the current user's name.
    /// </summary>
    static void NewTask(string name, int start, int duration, string budget) => Do("click CreatePanel OnBtnShow",
        "type CreatePanel/TaskNameInput " + name, "type CreatePanel/StartDayInput " + start,
        "type CreatePanel/DurationInput " + duration, "type CreatePanel/BudgetInput " + budget, "click CreatePanel OnBtnCreate");

    [Fact]
    public void WithNoUsersTheFirstUserPanelOpensByItself()
    {
        string shown = Show();
        // No user exists yet, so the first-user panel is open and the ordinary one is absent.
        Assert.Contains("FirstUserNameInput: []", shown);
        Assert.DoesNotContain("NormalCreatePanel", shown);
    }

    [Fact]
    public void TheFirstUserIsTheHostAndListed()
    {
        FirstUser();
        string shown = Show();
        Assert.Contains("UserSwitch: (ann) | + New User", shown);
        Assert.DoesNotContain("CreateUserPanel", shown);
        Assert.True(UserAuthorization.currentUser.isHost);
    }

    [Fact]
    public void AnotherUserIsAddedFromTheDropdown()
    {
        FirstUser();
        // Picking the last entry, "+ New User", opens the ordinary create panel; after cancelling,
        // picking ann, the current user, shows no panel.
        Do("pick UserSwitch 1");
        Assert.Contains("NormalCreatePanel", Show());
        Do("click CreateUserPanel OnBtnCancel", "pick UserSwitch 0");
        Assert.DoesNotContain("CreateUserPanel", Show());
        NewUser("bob");
        Assert.Contains("UserSwitch: ann | (bob) | + New User", Show());
        Assert.False(UserAuthorization.currentUser.isHost);
    }

    [Fact]
    public void SwitchingUserAsksTheirPassword()
    {
        FirstUser();
        NewUser("bob");
        Do("pick UserSwitch 0");
        // Picking another user opens the sign-in panel with that user's name filled in; cancelling
        // and picking the current user shows nothing.
        Assert.Contains("UserNameInput: [ann]", Show());
        Do("click SignInPanel OnBtnCancel", "pick UserSwitch 1");
        Assert.DoesNotContain("SignInPanel", Show());

        // A wrong password shows a red notification and leaves bob signed in; the right one shows
        // a green notification and makes ann the selected, current user.
        Do("pick UserSwitch 0", "type SignInPanel/PasswordInput wrong", "click SignInPanel OnBtnSubmit");
        string shown = Show();
        Assert.Contains("titleUI: \"Unauthorized\"", shown);
        Assert.Contains("colour (1, 0, 0, 1)", shown);
        Assert.Equal("bob", UserAuthorization.currentUser.name);

        Do("click NotificationPanel OnBtnOK", "pick UserSwitch 0", "type SignInPanel/PasswordInput pw", "click SignInPanel OnBtnSubmit");
        shown = Show();
        Assert.Contains("titleUI: \"Signed in\"", shown);
        Assert.Contains("colour (0, 1, 0, 1)", shown);
        Assert.Contains("UserSwitch: (ann) | bob | + New User", shown);
    }

    [Fact]
    public void ATaskIsCreatedAndABudgetThatIsNoNumberCountsZero()
    {
        FirstUser();
        Do("click CreatePanel OnBtnShow");
        Assert.Contains("OwnerInput: [ann]", Show());
        Do("click CreatePanel OnBtnCancel");
        Assert.Empty(DataManager.TaskList);

        // "lots" is not a number, so the test expects the logged "Parse Faild..." message and a
        // cost of 0.
        NewTask("Design", 2, 5, "lots");
        Assert.Contains("Parse Faild...", log.ToString());
        TaskData task = Assert.Single(DataManager.TaskList);
        Assert.Equal(("Design", 2, 5, 0, "ann"), (task.name, task.start, task.duration, task.cost, task.owner.name));
    }

    [Fact]
    public void TheChartShowsBarsDetailsAndWeeks()
    {
        FirstUser();
        NewTask("Design", 2, 5, "100");
        NewTask("Build", 10, 12, "300");
        string shown = Show();
        // The expected numbers are 30 per day: start 2 and duration 5 give x 60 and width 150;
        // start 10 and duration 12 give x 300 and width 360.
        Assert.Equal(new[] { "Bar: x 60 width 150", "Bar: x 300 width 360" }, Lines(shown, "Bar:").Select(l => l.Trim()));
        // Week labels also use "Text (TMP)", so lines whose text starts with "W are dropped to
        // leave only the task names.
        Assert.Equal(new[] { "Text (TMP): \"Design\"", "Text (TMP): \"Build\"" }, Lines(shown, "Text (TMP): \"").Where(l => !l.Contains("\"W")).Select(l => l.Trim()));
        Assert.Equal(2, Lines(shown, "Task: row width 750").Length);
        Assert.Equal(new[] { "IDText: \"0\"", "IDText: \"1\"" }, Lines(shown, "IDText").Select(l => l.Trim()));
        Assert.Equal(2, Lines(shown, "OwnerText: \"ann\"").Length);
        Assert.Single(Lines(shown, "CostText: \"300\""));
        string[] weeks = Lines(shown, "Week:");
        // With the last task ending on day 22 (10 + 12), the chart has five weeks, one labelled
        // "W5"; weeks 0 and 2 share a colour that week 1 does not.
        Assert.Equal(5, weeks.Length);
        Assert.Contains("\"W5\"", shown);
        Assert.NotEqual(weeks[0], weeks[1]);
        Assert.Equal(weeks[0], weeks[2]);
    }

    [Fact]
    public void TheWeekHeaderFollowsTheChartSideways()
    {
        Do("move Chart/Tasks -150 40");
        // Only x is followed: the header takes -150 but keeps y at 0, not 40.
        Assert.Contains("Weeks: position -150 0", Show());
    }

    [Fact]
    public void ATaskIsEditedFromItsBarItsLabelOrItsDetailRow()
    {
        FirstUser();
        NewTask("Design", 2, 5, "100");
        NewUser("bob");
        // The three ways into the edit panel: the bar's button by name, the bar's label as its
        // first child, and the first detail row.
        string[] clicks = { "click Chart/Tasks/0/Bar/Button OnClicked", "click Chart/Tasks/0/Bar/0 OnClick", "click Chart/Details/0 OnDetailClicked" };
        // bob, made current by NewUser, owns no task, so each click is refused with a notification
        // instead of opening the panel.
        foreach (string click in clicks)
        {
            Do(click);
            string refused = Show();
            Assert.Contains("You cannot modify the task owned by other users.", refused);
            Assert.DoesNotContain("EditPanel", refused);
            Do("click NotificationPanel OnBtnOK");
        }

        // ann owns Design. Each round saves one day more, so the duration shown is 5 + i: round 0
        // sees 5 and saves 6, round 1 sees 6 and saves 7, round 2 sees 7 and saves 8, giving a bar
        // 240 wide.
        SignIn(0, "pw");
        for (int i = 0; i < clicks.Length; i++)
        {
            Do(clicks[i]);
            string shown = Show();
            foreach (string field in new[] { "TaskNameInput: [", "OwnerInput: [ann]", "StartDayInput: [2]", "DurationInput: [" + (5 + i) + "]", "BudgetInput: [100]" })
                Assert.Contains(field, shown);
            Do("type EditPanel/TaskNameInput Edit" + i, "type EditPanel/DurationInput " + (6 + i), "click EditPanel OnBtnSave");
            shown = Show();
            Assert.Contains("\"Edit" + i + "\"", shown);
            Assert.Contains("Bar: x 60 width " + 30 * (6 + i), shown);
        }
        Do(clicks[0], "type EditPanel/TaskNameInput Kept", "click EditPanel OnBtnCancel");
        // Cancelling drops the typed name, so the last saved name stays.
        Assert.Equal("Edit2", DataManager.TaskList[0].name);

        // The loaded file has no users and gives the task a separate owner record named ann; the
        // test expects editing that task to be refused afterwards.
        File.WriteAllText(dir + "/plan.gta", "{\"UserList\":[],\"TaskList\":[{\"id\":0,\"name\":\"Design\",\"owner\":{\"name\":\"ann\"}}]}");
        Do("type ImportPanel/FilePathInput " + dir + "/plan", "click ImportPanel OnBtnImport", clicks[0]);
        Assert.Contains("You cannot modify the task owned by other users.", Show());
    }

    [Fact]
    public void ATaskIsDeletedFromTheEditPanel()
    {
        FirstUser();
        NewTask("Design", 2, 5, "100");
        NewTask("Build", 10, 12, "300");
        Do("click Chart/Details/0 OnDetailClicked", "click EditPanel OnBtnDelete");
        string shown = Show();
        // Deleting through detail row 0 removes Design from the data and removes its bar, detail
        // row and label from the chart.
        Assert.Equal("Build", Assert.Single(DataManager.TaskList).name);
        Assert.Single(Lines(shown, "Bar:"));
        Assert.Single(Lines(shown, "IDText"));
        Assert.DoesNotContain("\"Design\"", shown);
    }

    [Fact]
    public void TheChartIsFilteredByTextOrNumber()
    {
        FirstUser();
        NewTask("Design", 2, 5, "100");
        NewUser("bob");
        NewTask("Build", 10, 12, "300");
        // Index 2 is "Owner", a text attribute, so only the string panel shows; "bo" keeps just
        // bob's Build bar.
        Do("click FilterPanel OnBtnShow", "pick FilterPanel/TargetAttributeDropdown 2");
        string shown = Show();
        Assert.Contains("StringInput", shown);
        Assert.DoesNotContain("NumericInput", shown);
        Do("type FilterPanel/StringPanel/StringInput bo", "click FilterPanel OnBtnConfirm");
        shown = Show();
        Assert.DoesNotContain("FilterPanel", shown);
        Assert.Equal("Bar: x 300 width 360", Assert.Single(Lines(shown, "Bar:")).Trim());

        Do("click FilterPanel OnBtnShow", "pick FilterPanel/TargetAttributeDropdown 4");
        shown = Show();
        Assert.Contains("NumericInput", shown);
        Assert.DoesNotContain("StringInput", shown);
        // The trailing space types an empty number; with "=" selected, the test expects no bar to
        // be left.
        Do("pick FilterPanel/NumericPanel/ComparatorDropdown 1", "type FilterPanel/NumericPanel/NumericInput ", "click FilterPanel OnBtnConfirm");
        Assert.Empty(Lines(Show(), "Bar:"));

        // "None" shows every task again; cancelling after choosing ID closes the panel and leaves
        // the chart unfiltered.
        Do("click FilterPanel OnBtnShow", "pick FilterPanel/TargetAttributeDropdown 0", "click FilterPanel OnBtnConfirm");
        Assert.Equal(2, Lines(Show(), "Bar:").Length);
        Do("click FilterPanel OnBtnShow", "pick FilterPanel/TargetAttributeDropdown 3", "click FilterPanel OnBtnCancel");
        Assert.DoesNotContain("FilterPanel", Show());
        Assert.Equal(2, Lines(Show(), "Bar:").Length);
    }

    [Fact]
    public void ThePlanIsSavedAsGta()
    {
        FirstUser();
        NewTask("Design", 2, 5, "100");
        Do("type ExportPanel/FilePathInput " + dir + "/plan", "click ExportPanel OnBtnExport");
        string json = File.ReadAllText(dir + "/plan.gta");
        Assert.Contains("\"name\":\"Design\"", json);
        // The user record, with its password and host flag, is written into the plan file.
        Assert.Contains("\"name\":\"ann\",\"password\":\"pw\",\"isHost\":true", json);
    }

    [Fact]
    public void AGtaFileIsOpenedAndAMissingOneChangesNothing()
    {
        FirstUser();
        NewTask("Design", 2, 5, "100");
        Do("type ExportPanel/FilePathInput " + dir + "/plan", "click ExportPanel OnBtnExport");
        NewUser("bob");
        NewTask("Build", 10, 12, "300");

        // A missing file leaves the tasks and the current user as they were.
        Do("type ImportPanel/FilePathInput " + dir + "/missing", "click ImportPanel OnBtnImport");
        Assert.Equal(2, Lines(Show(), "Bar:").Length);
        Assert.Equal("bob", UserAuthorization.currentUser.name);

        // Loading the saved file replaces tasks and users with what was saved and signs ann in
        // again as host.
        Do("type ImportPanel/FilePathInput " + dir + "/plan", "click ImportPanel OnBtnImport");
        string shown = Show();
        Assert.Equal("Bar: x 60 width 150", Assert.Single(Lines(shown, "Bar:")).Trim());
        Assert.Contains("UserSwitch: (ann) | + New User", shown);
        Assert.Equal("ann", UserAuthorization.currentUser.name);
        Assert.True(UserAuthorization.currentUser.isHost);

        NewUser("bob");
        // Both panels still hold the typed path, so this saves and reloads the same file; bob,
        // current when it was saved, stays current.
        Do("click ExportPanel OnBtnExport", "click ImportPanel OnBtnImport");
        Assert.Contains("UserSwitch: ann | (bob) | + New User", Show());
        Assert.False(UserAuthorization.currentUser.isHost);
    }

    [Fact]
    public void ThePlanIsExportedAsCsv()
    {
        FirstUser();
        NewTask("Design", 2, 5, "100");
        Do("type ExportPanel/FilePathInput " + dir + "/plan", "click ExportPanel OnBtnExport_CSV");
        // Deadline is start plus duration: 2 + 5 = 7.
        Assert.Equal(new[] { "Task Name,ID,Leader,Start time,Deadline,Total time,Budget", "Design,0,ann,2,7,5,100" },
            File.ReadAllLines(dir + "/plan.csv"));

        // A name with a comma and quotes must survive the CSV round trip; "Extra", added after the
        // save, is gone after the load, so a load replaces the list.
        NewTask("Build, \"fast\"", 7, 3, "50");
        Do("click ExportPanel OnBtnExport_CSV");
        NewTask("Extra", 0, 1, "0");
        Do("type ImportPanel/FilePathInput " + dir + "/plan", "click ImportPanel OnBtnImport_CSV");
        Assert.Equal(new[] { "Design", "Build, \"fast\"" }, DataManager.TaskList.Select(t => t.name));
        Assert.Equal(50, DataManager.TaskList[1].cost);
    }

    [Fact]
    public void ACsvFileIsImportedAndANewLeaderBecomesAUser()
    {
        FirstUser();
        NewTask("Old", 0, 3, "1");
        File.WriteAllLines(dir + "/plan.csv", new[] { "Task Name,ID,Leader,Start time,Deadline,Total time,Budget",
            "Design,0,ann,2,7,5,100", "Build,4,cat,10,22,12,300" });
        // A missing CSV leaves the task list unchanged.
        Do("type ImportPanel/FilePathInput " + dir + "/missing", "click ImportPanel OnBtnImport_CSV");
        Assert.Equal("Old", Assert.Single(DataManager.TaskList).name);

        Do("type ImportPanel/FilePathInput " + dir + "/plan", "click ImportPanel OnBtnImport_CSV");
        string shown = Show();
        Assert.Equal(new[] { "Bar: x 60 width 150", "Bar: x 300 width 360" }, Lines(shown, "Bar:").Select(l => l.Trim()));
        // cat, named only as a leader in the file, is added as a user with password "1234" and no
        // host flag, and the task points at that same object.
        Assert.Contains("UserSwitch: (ann) | cat | + New User", shown);
        UserData ann = DataManager.UserList[0], cat = DataManager.UserList[1];
        Assert.Equal(("pw", true), (ann.password, ann.isHost));
        Assert.Equal(("1234", false), (cat.password, cat.isHost));
        Assert.Same(cat, DataManager.TaskList[1].owner);
    }

    [Fact]
    public void ANewEmptyPlanFileEmptiesThePlanAndAsksForTheFirstUser()
    {
        FirstUser();
        NewTask("Design", 2, 5, "100");
        // No object is named FileIO, so Program calls the static method of that class with the
        // path.
        Do("click FileIO CreatFiles " + dir + "/new");
        string shown = Show();
        Assert.Empty(Lines(shown, "Bar:"));
        Assert.Contains("FirstUserNameInput", shown);
        // The new plan has no users, so no one is current and the first-user panel opens.
        Assert.Null(UserAuthorization.currentUser);
        Assert.True(File.Exists(dir + "/new.gta"));
    }

    [Fact]
    public void OnlyTheOwnerOrTheHostReplacesOrDeletesATask()
    {
        FirstUser();
        NewTask("Design", 2, 5, "100");
        NewUser("bob");
        NewTask("Build", 10, 12, "300");
        int design = DataManager.TaskList[0].id, build = DataManager.TaskList[1].id;

        // bob may neither replace nor delete ann's task, and an unknown id fails too, but he may
        // replace his own task; after signing in, ann as host deletes bob's.
        Assert.False(DataFilter.ModifyTask(design, new TaskData { name = "Taken" }, DataManager.ModifyFlag.Replace));
        Assert.False(DataFilter.ModifyTask(design, null, DataManager.ModifyFlag.Delete));
        Assert.False(DataFilter.ModifyTask(99, null, DataManager.ModifyFlag.Delete));
        Assert.Equal("Design", DataManager.GetTask(design).name);
        Assert.True(DataFilter.ModifyTask(build, new TaskData { name = "Build 2" }, DataManager.ModifyFlag.Replace));
        Assert.Equal("Build 2", DataManager.GetTask(build).name);

        SignIn(0, "pw");
        Assert.True(DataFilter.ModifyTask(build, null, DataManager.ModifyFlag.Delete));
        Assert.Equal(design, Assert.Single(DataManager.TaskList).id);
    }

    [Fact]
    public void ANewTaskTakesAnIdThatNoTaskHoldsAfterAddsADeleteAndALoad()
    {
        FirstUser();
        foreach (string name in new[] { "A", "B", "C" }) NewTask(name, 0, 1, "0");
        // After B is deleted and D is added, the three ids must still be distinct.
        Assert.Equal(3, DataManager.TaskList.Select(t => t.id).Distinct().Count());
        DataFilter.ModifyTask(DataManager.TaskList[1].id, null, DataManager.ModifyFlag.Delete);
        NewTask("D", 0, 1, "0");
        Assert.Equal(3, DataManager.TaskList.Select(t => t.id).Distinct().Count());

        // The file brings the next two ids above all current ones, so G must also avoid ids that
        // arrived by a load.
        int next = DataManager.TaskList.Max(t => t.id) + 1;
        File.WriteAllLines(dir + "/plan.csv", new[] { "header", $"E,{next},ann,0,1,1,0", $"F,{next + 1},ann,0,1,1,0" });
        Do("type ImportPanel/FilePathInput " + dir + "/plan", "click ImportPanel OnBtnImport_CSV");
        NewTask("G", 0, 1, "0");
        Assert.Equal(3, DataManager.TaskList.Select(t => t.id).Distinct().Count());
    }

    [Fact]
    public void TheFilterComparesNumbersAndFindsTextInNamesAndOwners()
    {
        // Sets TaskList directly, with no scene involved, and reads the filter result through
        // GetData.
        var ann = new UserData { name = "ann" };
        var bob = new UserData { name = "bob" };
        DataManager.TaskList = new List<TaskData> {
            new TaskData { name = "Design", owner = ann, duration = 3 },
            new TaskData { name = "Build", owner = bob, duration = 5 },
            new TaskData { name = "Test", owner = ann, duration = 8 } };
        string Names() => string.Join(",", DataFilter.GetData().Select(t => t.name));

        DataFilter.filtType = TargetAttributeType.Duration;
        DataFilter.filtNumber = 5;
        DataFilter.Comparator = ComparatorType.GreaterEqual;
        // Durations 3, 5 and 8 are compared with 5: ">=" keeps 5 and 8, "=" keeps 5, and "<="
        // keeps 3 and 5.
        Assert.Equal("Build,Test", Names());
        DataFilter.Comparator = ComparatorType.Equal;
        Assert.Equal("Build", Names());
        DataFilter.Comparator = ComparatorType.LowerAndEqual;
        Assert.Equal("Design,Build", Names());

        DataFilter.filtType = TargetAttributeType.TaskName;
        DataFilter.filtString = "es";
        // "es" is found in "Design" and "Test" but not in "Build".
        Assert.Equal("Design,Test", Names());
        DataFilter.filtType = TargetAttributeType.Owner;
        DataFilter.filtString = "bo";
        Assert.Equal("Build", Names());
    }

    [Fact]
    public void TheChartSpansAtLeastTwentyDaysInWholeWeeks()
    {
        FirstUser();
        NewTask("Short", 0, 3, "0");
        // A task ending on day 3 gives four weeks; adding one that ends on day 25 gives five, with
        // rows 750 wide.
        Assert.Equal(4, Lines(Show(), "Week:").Length);
        NewTask("Long", 5, 20, "0");
        string shown = Show();
        Assert.Equal(5, Lines(shown, "Week:").Length);
        Assert.Equal(2, Lines(shown, "Task: row width 750").Length);
    }

    [Fact]
    public void ATasksEndBeforeItsStartIsIgnored()
    {
        var task = new TaskData { start = 5, duration = 2 };
        // An end before the start is ignored; end 9 with start 5 gives a duration of 4.
        task.end = 3;
        Assert.Equal(2, task.duration);
        task.end = 9;
        Assert.Equal(4, task.duration);
    }
}
