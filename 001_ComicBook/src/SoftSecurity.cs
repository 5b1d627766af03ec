/*
 * On start, quits the application unless the first command-line argument equals a fixed string;
 * with no argument the index throws, and the catch quits too.
 */
using UnityEngine;

public class SoftSecurity : MonoBehaviour {

    void Start()
    {
        string[] args = System.Environment.GetCommandLineArgs();

        try
        {
            if (args[1] != "dslut")
            {
                Application.Quit();
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("security failed on catch");
            e.GetType();
            Application.Quit();
        }
    }
}
