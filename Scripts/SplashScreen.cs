/*
 * Shows a native two-button alert dialog as soon as this component starts. Accept only writes a
 * log line, and Cancel quits the application.
 */
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SplashScreen : MonoBehaviour
{
    void Start()
    {
        // Both callbacks are lambdas passed straight to the plugin call. Nothing here waits for or
        // checks the user's choice.
        MobileNativePopups.OpenAlertDialog("Όροι χρήσης",
            "Οι φιγούρες που χρησιμοποιούνται εδώ προέρχονται από το Σπαθάρειο Μουσείο, www.karagiozismuseum.gr που τις παραχωρεί διαδικτυακά. " +
            "Η χρήση του παρόντος λογισμικού επιτρέπεται αποκλειστικά και μόνον για εκπαιδευτικούς σκοπούς. Οποιαδήποτε οικονομική εκμετάλλευσή του, απαγορεύεται.",
            
            "Accept",
            "Cancel",
            () => { Debug.Log("Accept was pressed"); },
            () => { Application.Quit(); });
    }

    void Update()
    { }
}
