/*
 * Connects to the Kongregate page script. Awake asks it to load its API and call
 * OnKongregateAPILoaded on the object named "KongregateAPI", which sets isKongregate. report
 * submits a stat whether or not that flag is set.
 */
using UnityEngine;

public class Kong : MonoBehaviour {

    public bool isKongregate = false;
    
    public void report(string name, int amount)
    {
        Application.ExternalCall("kongregate.stats.submit", name, amount);
    }
    
    void OnKongregateAPILoaded()
    {
        isKongregate = true;
    }
    

    void Awake()
    {
        Application.ExternalEval(
            "if(typeof(kongregateUnitySupport) != 'undefined'){" +
                " kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');" +
            "}"
        );
    }
}
