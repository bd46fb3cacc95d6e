/*
 * Runs the user dropdown. It lists each user in DataManager.UserList, adds a final "+ New User"
 * entry and selects the current user. Picking the current user does nothing, the last entry opens
 * user creation, and any other name opens sign-in for that name. While no users exist, Update
 * keeps forcing the create-user panel into its first-user mode.
 */
using TMPro;
using UnityEngine;

public class UserSwitchHandler : MonoBehaviour
{
    public static UserSwitchHandler Instance;

    
    public GameObject CreateUserHandlerPanel;
    public SignInHandler signInHandler;

    private UserData selectedUser;

    public TMP_Dropdown dropdown;

    public int tmpValue;

    private void Awake()
    {
        // Only the first instance registers itself, and later ones leave Instance unchanged.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        if(dropdown == null){
            dropdown = GetComponent<TMP_Dropdown>();
        }
    }

    public void OnSwitch()
    {
        Debug.Log("OnSwitch");
        // Matches by the shown text, so picking the current user again does nothing.
        if (dropdown.options[dropdown.value].text == UserAuthorization.currentUser.name)
        {
            return;
        }
        if (dropdown.options[dropdown.value].text == "+ New User")
        {
            Debug.Log("New user");
            CreateUserHandler.Instance.OnBtnShow();
            return;
        }
        Debug.Log("Sign in");
        signInHandler.OnBtnShow(dropdown.options[dropdown.value].text);

    }


    public void UpdateDropdown()
    {
        // The list is rebuilt in order, so option i is UserList[i], and the "+ New User" entry
        // always comes last.
        dropdown.ClearOptions();
        for (int i = 0; i < DataManager.UserList.Count; i++)
        {
            dropdown.options.Add(new TMP_Dropdown.OptionData(DataManager.UserList[i].name));
            if (DataManager.UserList[i] == UserAuthorization.currentUser)
            {
                dropdown.value = i;
            }
        }
        dropdown.options.Add(new TMP_Dropdown.OptionData("+ New User"));
        dropdown.RefreshShownValue();

    }

    void Update()
    {
        if (DataManager.UserList.Count == 0)
        {
            // Turns the panels back on whenever either one is hidden, so the first user must be
            // created.
            if (!CreateUserHandler.Instance.gameObject.activeInHierarchy || !CreateUserHandler.Instance.FirstCreatePanel.activeInHierarchy)
            {
                Debug.Log("A");
                CreateUserHandler.Instance.gameObject.SetActive(true);
                CreateUserHandler.Instance.FirstCreatePanel.SetActive(true);
                CreateUserHandler.Instance.NormalCreatePanel.SetActive(false);
            }
        }


    }
}
