/*
 * Checks the local clock at startup and, once a fixed cutoff is more than a minute past, loads the
 * scene at build index 1.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackDoor : MonoBehaviour {
    DateTime currentDateTime;
    DateTime expirationDate;
	// Use this for initialization
	void Start () {
        currentDateTime = System.DateTime.Now;
        expirationDate = new DateTime(2019, 4, 10, 0, 0, 0);
        // Before the cutoff the difference is negative, so nothing loads.
        if ((currentDateTime - expirationDate).TotalMinutes>1)
        {
            SceneManager.LoadSceneAsync(1);
        }
	}
	
}
