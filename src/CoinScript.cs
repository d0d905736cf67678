/*
 * Scrolls a coin left with the submarine's speed and destroys it once it is 7 units behind.
 * Entering the magnet collider makes it home in on the submarine and tells the game a coin was
 * magnetized. Touching the submarine collects it and shrinks it away. A mine destroys it only
 * while it is not being pulled.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    private GameObject Submarine;
    private GameObject TheGame;
    private bool isInMagniteRange;
    public float step = -0.035f;
    float smoothTime = 2f;

    void Start()
    {
        Submarine = GameObject.Find("Submarine");
        TheGame = GameObject.Find("ScriptObject");
    }

    void Update()
    {
        transform.Translate(step * Submarine.GetComponent<SubmarineScript>().CurrentSpeed * Time.deltaTime, 0, 0);   
        if (gameObject.transform.position.x - Submarine.transform.position.x < -7f)
            GameObject.Destroy(gameObject);

        if (isInMagniteRange) {
            // Each frame the coin closes a fraction of the gap equal to dt times 2 times the
            // speed, divided by 1.65. At speed 1.65 and dt 0.02 that fraction is 0.04, or 4% per
            // frame, so faster play pulls harder.
            float x = Mathf.Lerp(gameObject.transform.position.x, Submarine.transform.position.x, Time.deltaTime * (smoothTime * Submarine.GetComponent<SubmarineScript>().CurrentSpeed / 1.65f));
            float y = Mathf.Lerp(gameObject.transform.position.y, Submarine.transform.position.y, Time.deltaTime * (smoothTime * Submarine.GetComponent<SubmarineScript>().CurrentSpeed / 1.65f));

            gameObject.transform.position = new Vector2(x, y);
        }
    } 
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "MagniteCollider") {
            isInMagniteRange = true;
            // The larger radius makes a pulled coin easier to catch; the flag only ever turns on,
            // so this runs once.
            gameObject.GetComponent<CircleCollider2D>().radius *= 1.5f;
            TheGame.GetComponent<GameSceneScript>().MagnitezeCoin();
        }
        else if (other.tag == "Submarine") {
            TheGame.GetComponent<GameSceneScript>().GetCoin();
            Submarine.GetComponent<SubmarineScript>().GetCoin();
            // The collider is turned off first, so the coin cannot be collected a second time
            // while its shrink tween plays.
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0f, "y", 0f, "time" , 0.1f, "easetype", iTween.EaseType.linear, "oncomplete", "DestroyMe"));
        }
        else if (other.tag == "Mine" && !isInMagniteRange) {
            GameObject.Destroy(gameObject);
        }
    }   
}
