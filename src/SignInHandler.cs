/*
 * Backs the sign-in panel: it opens with a user name filled in and an empty password, and on
 * submit passes both to UserAuthorization.SwitchUser, shows a failure or welcome notice, hides
 * itself and refreshes the user dropdown.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SignInHandler : MonoBehaviour
{
    public TMP_InputField UserNameInput;
    public TMP_InputField PasswordInput;

    public void OnBtnSubmit() 
    {
        // 设置信息
        if (UserAuthorization.SwitchUser(UserNameInput.text, PasswordInput.text) == DataManager.ModifyFlag.Error)
        {
            NotificationHandler.Instance.ShowPanel("Wrong password... Unable to sign in.", "Unauthorized", false);
        }
        else
        {
            NotificationHandler.Instance.ShowPanel("Welcome, " + UserNameInput.text + "!", "Signed in", true);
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

    public void OnBtnShow(string Username)
    {
        // 把用户名传入
        UserNameInput.text = Username;
        PasswordInput.text = "";

        // 打开自己
        gameObject.SetActive(true);
    }
}
