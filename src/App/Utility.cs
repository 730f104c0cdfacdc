/*
 * Logs an error and pauses the editor when the checked condition is false, then hands the
 * condition back unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


namespace App
{
    static class Utility
    {
        static public bool Assert(bool isValid)
        {
            if (isValid == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
            return isValid;
        }
    }

}
