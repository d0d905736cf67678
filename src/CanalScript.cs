/*
 * Scrolls a canal left in step with the submarine's speed. It stops once the canal is more than 22
 * units behind. ResetCanal restores the canal's two balls and sets it moving again so the same
 * object can be reused.
 */
using UnityEngine;

public class CanalScript : MonoBehaviour
{
    private GameObject Submarine;
    
    [SerializeField]
    private GameObject InBall;
    [SerializeField]
    private GameObject OutBall;

    public float step = -0.035f;
    public bool isInMotion = true;

    [SerializeField]
    private GameObject TapHereHint;

    void Start()
    {
        Submarine = GameObject.Find("Submarine");
    }

    void Update()
    {
        if (isInMotion) {
            transform.Translate(step * Submarine.GetComponent<SubmarineScript>().CurrentSpeed * Time.deltaTime, 0, 0);   
            if (gameObject.transform.position.x - Submarine.transform.position.x < -22f) {
                // The canal is not destroyed, only parked, so ResetCanal can bring it back.
                isInMotion = false;
            }
        }   
    }
    public void ResetCanal() {
        // This undoes any shrinking and collider disabling the balls received earlier, so they can
        // be hit again.
        InBall.transform.localScale = new Vector2(1,1);
        OutBall.transform.localScale = new Vector2(1,1);
        InBall.GetComponent<CircleCollider2D>().enabled = true;
        OutBall.GetComponent<CircleCollider2D>().enabled = true;
        isInMotion = true;
        TapHereHint.SetActive(false);
        // Only the first pass of a canal keeps the hint and first-canal flag; later reuses clear
        // them.
        InBall.GetComponent<ColorBallScript>().isFirstCanal = false;
        OutBall.GetComponent<ColorBallScript>().isFirstCanal = false;
    }
}
