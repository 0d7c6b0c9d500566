/*
 * Holds the user id, avatar image and name label for one waiting user entry; it has no behaviour
 * of its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UserWaitingProp : MonoBehaviour
{
    public int idUser;
    public Image imgUser;
    public TextMeshProUGUI txtUserName;
}
