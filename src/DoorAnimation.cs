/*
 * Forwards door close and open completion to the object in GM by SendMessage, which calls
 * same-named methods on its components.
 */
using UnityEngine;

public class DoorAnimation : MonoBehaviour
{
    [SerializeField]
    GameObject GM;

    /// <summary>
    /// ドア閉まった時
    /// </summary>
    public void DoorCloseEnd()
    {
        GM.SendMessage( "DoorCloseEnd" );
    }

    /// <summary>
    /// ドア開いた時
    /// </summary>
    public void DoorOpenEnd()
    {
        GM.SendMessage( "DoorOpenEnd" );
    }
}
