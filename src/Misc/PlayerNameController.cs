/*
 * Stores a name type, a player name and a title. Clear empties the name and title but keeps
 * nameType.
 */
using UnityEngine;

public class PlayerNameController : MonoBehaviour
{
    public int nameType;
    public string playerName;
    public string title;

    public void UpdateData(int nameType, string playerName, string title)
    {
        this.nameType = nameType;
        this.playerName = playerName;
        this.title = title;
    }

    public void Clear()
    {
        playerName = string.Empty;
        title = string.Empty;
    }
}
