/*
 * Copies Btn's world position onto this object once, at Start.
 */
using UnityEngine;

public class DummyBtnPos : MonoBehaviour
{
    [SerializeField]
    GameObject Btn;

    void Start()
    {
        gameObject.transform.position = Btn.transform.position;
    }
}
