/*
 * Waits one second after the scene starts, then loads the Menu scene through PlayMovies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class xmMovieScene : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        PlayMovies();
    }
    void PlayMovies()
    {
        Application.LoadLevel("Menu");
    }
    void Load()
    {
        Application.LoadLevel("Menu");
    }
}
