// The planner's scene, built in code the way the engine loads it: each object that a script's field holds is
// named after that field; the panels marked off start inactive; the prefabs stay out of the running scene.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds everything under two inactive roots, so no Awake runs while fields are still unassigned;
/// Load activates the canvas only after every reference is set, and Awake then runs for the scripts
/// on active objects, in child order.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The parent is set before SetActive, whose Wake checks activity up the whole parent chain;
    /// under an inactive root it wakes nothing, and AddComponent's own Wake likewise does nothing
    /// there.
    /// </summary>
    static GameObject Add(string name, GameObject parent, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() => Add(name, parent, active).AddComponent<T>();

    static TMP_InputField Input(string name, GameObject parent) => Add<TMP_InputField>(name, parent);

    static TextMeshProUGUI Text(string name, GameObject parent) => Add<TextMeshProUGUI>(name, parent);

    /// <summary>
    /// Options go straight into the list, not through value, so no listener fires and value stays
    /// 0, the first option.
    /// </summary>
    static TMP_Dropdown Dropdown(string name, GameObject parent, params string[] options)
    {
        var dropdown = Add<TMP_Dropdown>(name, parent);
        foreach (string option in options) dropdown.options.Add(new TMP_Dropdown.OptionData(option));
        return dropdown;
    }

    public static GameObject Load()
    {
        // Forgets the objects of an earlier load, so frames run only this scene's scripts; the
        // tests call Load once per test.
        Engine.Clear();
        // Templates under this root never become active in the hierarchy, so they never get Awake,
        // Start or Update; Instantiate's copies keep each object's own active flag and are woken
        // under their new parent.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);

        var block = Add("Block", prefabs);
        block.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
        var bar = Add("Bar", prefabs);
        // The label is the bar's first child and Button its second, so the tests reach the label
        // by index ("Bar/0") and the button by name.
        var label = Text("Text (TMP)", bar);
        label.gameObject.AddComponent<TaskBtnHandler>();
        Add<TaskInteract>("Button", bar);
        var taskManager = Add<TaskManager>("Task", prefabs);
        taskManager.BlockPrefab = block;
        taskManager.IntelPrefab = bar;
        // This LayoutElement is what lets Show print a "row width" for each row.
        taskManager.gameObject.AddComponent<LayoutElement>();
        Add("BG tiles", taskManager.gameObject);
        var detail = Add<DetailManager>("Detail", prefabs);
        detail.IDText = Text("IDText", detail.gameObject);
        detail.OwnerText = Text("OwnerText", detail.gameObject);
        detail.CostText = Text("CostText", detail.gameObject);
        var week = Add<Image>("Week", prefabs).gameObject;
        Text("Text (TMP)", week);

        var waker = Add<Waker>("Waker", canvas);
        var userSwitch = Dropdown("UserSwitch", canvas);
        var switchHandler = userSwitch.gameObject.AddComponent<UserSwitchHandler>();
        // Assigning the field replaces any listener; picking a different index then runs OnSwitch,
        // while picking the current one runs nothing, since the stub dropdown fires only on a
        // change.
        userSwitch.onValueChanged = _ => switchHandler.OnSwitch();

        // Starts inactive; the tests expect it to be shown by itself when no user exists.
        var createUser = Add<CreateUserHandler>("CreateUserPanel", canvas, false);
        createUser.dropdown = userSwitch;
        createUser.FirstCreatePanel = Add("FirstCreatePanel", createUser.gameObject);
        createUser.FirstUserNameInput = Input("FirstUserNameInput", createUser.FirstCreatePanel);
        createUser.FirstPasswordInput = Input("FirstPasswordInput", createUser.FirstCreatePanel);
        createUser.NormalCreatePanel = Add("NormalCreatePanel", createUser.gameObject);
        createUser.UserNameInput = Input("UserNameInput", createUser.NormalCreatePanel);
        createUser.PasswordInput = Input("PasswordInput", createUser.NormalCreatePanel);

        var signIn = Add<SignInHandler>("SignInPanel", canvas, false);
        // Both this panel and NormalCreatePanel hold a "UserNameInput", so a path must name the
        // panel to reach the right one.
        signIn.UserNameInput = Input("UserNameInput", signIn.gameObject);
        signIn.PasswordInput = Input("PasswordInput", signIn.gameObject);
        switchHandler.signInHandler = signIn;
        switchHandler.CreateUserHandlerPanel = createUser.gameObject;

        var notification = Add<NotificationHandler>("NotificationPanel", canvas, false);
        // The tests look for these as "(0, 1, 0, 1)" and "(1, 0, 0, 1)", because the alpha
        // defaults to 1.
        notification.goodColor = new Color(0, 1, 0);
        notification.badColor = new Color(1, 0, 0);
        notification.titleUI = Text("titleUI", notification.gameObject);
        notification.textUI = Text("textUI", notification.gameObject);

        var create = Add<CreateHandler>("CreatePanel", canvas, false);
        create.TaskNameInput = Input("TaskNameInput", create.gameObject);
        create.OwnerInput = Input("OwnerInput", create.gameObject);
        create.StartDayInput = Input("StartDayInput", create.gameObject);
        create.DurationInput = Input("DurationInput", create.gameObject);
        create.BudgetInput = Input("BudgetInput", create.gameObject);

        // Same child names as CreatePanel; only the panel named in a path tells them apart.
        var edit = Add<EditHandler>("EditPanel", canvas, false);
        edit.TaskNameInput = Input("TaskNameInput", edit.gameObject);
        edit.OwnerInput = Input("OwnerInput", edit.gameObject);
        edit.StartDayInput = Input("StartDayInput", edit.gameObject);
        edit.DurationInput = Input("DurationInput", edit.gameObject);
        edit.BudgetInput = Input("BudgetInput", edit.gameObject);

        var filter = Add<FilterHandler>("FilterPanel", canvas, false);
        // Option indices run from 0 "None" to 7 "Deadline"; the tests pick 2 for Owner, 3 for ID
        // and 4 for Cost.
        filter.TargetAttributeDropdown = Dropdown("TargetAttributeDropdown", filter.gameObject,
            "None", "Task name", "Owner", "ID", "Cost", "Start", "Duration", "Deadline");
        filter.TargetAttributeDropdown.onValueChanged = _ => filter.OnTargetAttributeChanged();
        filter.StringPanel = Add("StringPanel", filter.gameObject);
        filter.StringInput = Input("StringInput", filter.StringPanel);
        filter.NumericPanel = Add("NumericPanel", filter.gameObject);
        // Indices 0, 1 and 2 are ">=", "=" and "<="; 0 stays selected until a pick.
        filter.ComparatorDropdown = Dropdown("ComparatorDropdown", filter.NumericPanel, ">=", "=", "<=");
        filter.NumericInput = Input("NumericInput", filter.NumericPanel);

        var import = Add<ImportHandler>("ImportPanel", canvas, false);
        import.FilePathInput = Input("FilePathInput", import.gameObject);
        var export = Add<ExportHandler>("ExportPanel", canvas, false);
        export.FilePathInput = Input("FilePathInput", export.gameObject);

        var chart = Add("Chart", canvas);
        var weeks = Add<WeekManager>("Weeks", chart);
        var tasks = Add<AllTasksManager>("Tasks", chart);
        var details = Add("Details", chart);
        weeks.WeekPrefab = week;
        weeks.OddColor = new Color(0.7f, 0.7f, 0.7f);
        weeks.EvenColor = new Color(0.9f, 0.9f, 0.9f);
        // Follows only the x of Tasks: after "move Chart/Tasks -150 40" the tests expect Weeks at
        // "-150 0".
        var follower = weeks.gameObject.AddComponent<UIPositionFollower>();
        follower.target = tasks.GetComponent<RectTransform>();
        follower.followX = true;
        tasks.TaskPrefab = taskManager.gameObject;
        tasks.DetailPrefab = detail.gameObject;
        tasks.DetailListTransform = details.transform;

        waker.EditHandler = edit.gameObject;
        waker.NotifyPanel = notification.gameObject;
        waker.CreateUserHandlerPanel = createUser.gameObject;

        // Activating the canvas last wakes it and its active children with every reference already
        // set; panels built inactive are woken only when first activated.
        canvas.SetActive(true);
        return canvas;
    }
}
