/*
 * On Start, asks the platform social service to sign in the local user and logs whether this
 * worked.
 */
using UnityEngine;

public class GameCenterHandler : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    void ProcessAuthentication(bool success) {
        if (success) {
            Debug.Log("Authenticated");
        } else {
            Debug.Log("Failed to authenticate");
        }
    }
}
