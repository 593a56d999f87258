/*
 * Shows a joystick help panel First_Delay seconds after start and nearly freezes time by setting
 * timeScale to 0.001 until Hide_Help restores it to 1.
 */
using UnityEngine;
public class Joystick_Use_Help : MonoBehaviour
{
    [SerializeField] GameObject Joysticke_Use_Help;
    [SerializeField]float First_Delay = 2.5f;
    void Start()
    {
        Joysticke_Use_Help.SetActive(false);
        Invoke("Show_Help", First_Delay);

    }
    void Show_Help()
    {
        Time.timeScale = 0.001f;
        Joysticke_Use_Help.SetActive(true);
    }
    public void Hide_Help()
    {
        Time.timeScale = 1f;
        Joysticke_Use_Help.SetActive(false);

    }
}
