/*
 * Keeps the camera at the offset from maincharacter it had at start, moving it in LateUpdate so it
 * follows the position the character reached this frame. A camera at (0,5,-10) and a character at
 * (0,1,0) give an offset that puts the camera at (0,5,40) once the character reaches z 50.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{

    public GameObject maincharacter;
    Vector3 cameraposition;
    Vector3 characterposition;
    Vector3 distance;

    void Start()
    {


        cameraposition = transform.position;
        characterposition = maincharacter.transform.position;
        distance = characterposition - cameraposition;

    }
    void Update()
    {

    }

    void LateUpdate()
    {
        characterposition = maincharacter.transform.position;
        cameraposition = characterposition - distance;
        transform.position = cameraposition;

    }
}
