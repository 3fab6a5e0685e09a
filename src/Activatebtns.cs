/*
 * Shows the Btns object when its private EnableBtnz method runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Activatebtns : MonoBehaviour
{
    public GameObject Btns;
    private void EnableBtnz()
    {
        Btns.SetActive(true);
    }
}
