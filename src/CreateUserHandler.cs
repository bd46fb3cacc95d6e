/*
 * Backs the panel for signing up or switching user: both create buttons pass the typed name and
 * password to UserAuthorization.SwitchUser, hide the panel and ask UserSwitchHandler to rebuild
 * its dropdown. The first-user variant only logs an Error result; the normal one shows a
 * notification.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CreateUserHandler : MonoBehaviour
{
    public static CreateUserHandler Instance;
    public GameObject FirstCreatePanel;
    public GameObject NormalCreatePanel;
    public TMP_Dropdown dropdown;
    public TMP_InputField FirstUserNameInput;
    public TMP_InputField FirstPasswordInput;

    public TMP_InputField UserNameInput;
    public TMP_InputField PasswordInput;

    /// <summary>
    /// The panel hides itself here, so it must start active in the scene for Awake to run; a
    /// duplicate is ignored silently.
    /// </summary>
    private void Awake()
    {
        // 实现单例
        if (Instance == null)
        {
            Instance = this;
            gameObject.SetActive(false);
        }
    }

    public void OnFirstBtnCreate()
    {
        // 设置数据
        if (UserAuthorization.SwitchUser(FirstUserNameInput.text, FirstPasswordInput.text) == DataManager.ModifyFlag.Error)
        {
            Debug.Log("Register ERROR?");
        }

        // 隐藏自己
        gameObject.SetActive(false);

        // 刷新dropdown
        UserSwitchHandler.Instance.UpdateDropdown();
    }

    public void OnBtnCreate()
    {
        // 设置数据
        if (UserAuthorization.SwitchUser(UserNameInput.text, PasswordInput.text) == DataManager.ModifyFlag.Error)
        {
            NotificationHandler.Instance.ShowPanel("Wrong password... Unable to sign in.", "Unauthorized", false);
        }

        // 隐藏自己
        gameObject.SetActive(false);

        // 刷新dropdown
        UserSwitchHandler.Instance.UpdateDropdown();
    }

    public void OnBtnCancel()
    {
        // 隐藏自己
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the normal sub-panel and hides the first-user sub-panel.
    /// </summary>
    public void OnBtnShow()
    {
        // 打开自己
        gameObject.SetActive(true);
        FirstCreatePanel.SetActive(false);
        NormalCreatePanel.SetActive(true);
    }

    private void Update()
    {
        
    }
}
