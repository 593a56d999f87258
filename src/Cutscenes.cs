/*
 * Shows a cutscene for Animation_Time seconds, then raises the loading panel and records progress,
 * and two seconds later loads the scene Level_BuildIndex steps ahead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;


public class Cutscenes : MonoBehaviour
{
    [SerializeField] GameObject Loading_Next;
    int NextSceneLoad;
    [SerializeField] float Animation_Time;
    [SerializeField] int Level_BuildIndex;

    void Start()
    {
        Invoke("Loading", Animation_Time);
        Loading_Next.SetActive(false);
    }

   
    void Update()
    {


    }
    public void Loading()
    {
        Loading_Next.SetActive(true);
        Invoke("Next", 2f);
        NextSceneLoad = SceneManager.GetActiveScene().buildIndex + 1;
        // LevelPassed only grows: with build index 3 it becomes at least 4, even though Next loads
        // 3 plus Level_BuildIndex.
        if (NextSceneLoad > PlayerPrefs.GetInt("LevelPassed"))
        {
            PlayerPrefs.SetInt("LevelPassed", NextSceneLoad);
        }
    }

    public void Next()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + Level_BuildIndex);
    }
}
