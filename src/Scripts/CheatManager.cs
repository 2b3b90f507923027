/*
 * Holds the server address, port and login fields for one account.
 */
using UnityEngine;
using Utils;

public struct AccountInfo
{
    public string ip;
    public int port;
    public string account_name;
    public string site;
    public string password;
    public int platform_id;
    public int server_id;
    public string sign;
}
