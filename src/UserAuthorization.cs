/*
 * Keeps the signed-in user. Signs in by matching a name in DataManager.UserList, or registers a
 * new user when no name matches.
 */
using UnityEngine;

public class UserAuthorization
{
    public static UserData currentUser = new UserData();
    public static DataManager.ModifyFlag SwitchUser(string userName, string password)
    {
        foreach (var data in DataManager.UserList)
        {
            if (data.name == userName)
            {
                // A known name with the wrong password returns Error and leaves currentUser
                // unchanged.
                if (data.password == password)
                {
                    currentUser = data;
                    return DataManager.ModifyFlag.Replace;
                }
                else
                {
                    return DataManager.ModifyFlag.Error;
                }
            }
        }
        
        UserData temp = new UserData();
        temp.name = userName;
        temp.password = password;
        // The first user ever registered becomes the host.
        if (DataManager.UserList.Count == 0)
        {
            temp.isHost = true;
        }
        currentUser = temp;
        DataManager.UserList.Add(temp);
        DataManager.UpdateMyData();
        return DataManager.ModifyFlag.Add;    
    }

}
