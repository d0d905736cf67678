/*
 * Plays a two-stage pop-in banner with streaking strokes. Start hides both this object and the
 * label by scaling them to zero. Animate widens this object into a flat bar, pops the label in and
 * starts the stroke spawner. A timed FinishAnimation stops the strokes, halts the bar's bounce and
 * scales both objects back out, label first.
 */
using UnityEngine;

public class ArcadeLabelScript : MonoBehaviour
{
    public GameObject StrokePrefab;
    [SerializeField]
    private GameObject ArcadeLabel;

    void Start()
    {
        gameObject.transform.localScale = new Vector2(0, 0);
        ArcadeLabel.transform.localScale = new Vector2(0, 0);
    }

    public void Animate()
    {
        // The bar starts full width but zero height, so the first tween only grows it vertically.
        gameObject.transform.localScale = new Vector2(1, 0);
        ArcadeLabel.transform.localScale = new Vector2(0, 0);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "delay", 0.15f, "time", 0.25f, "easetype", "easeOutBack"));       
        // When the label finishes at about 0.6 s, BounceMe runs on this object and starts a y
        // ping-pong on the bar.
        iTween.ScaleTo(ArcadeLabel, iTween.Hash("x", 1f, "y", 1f, "delay", 0.35f, "time", 0.25f, "easetype", "easeOutBack", "oncomplete", "BounceMe", "oncompletetarget", gameObject));
        InvokeRepeating("SpawnStroke", 0.35f, 0.35f);
        // At 1 s the repeating spawner has fired at 0.35 s and 0.7 s, so two bursts of strokes are
        // made.
        Invoke("FinishAnimation", 1f);
    }
    public void FinishAnimation() {
        CancelInvoke("SpawnStroke");
        // This ends the endless ping-pong that BounceMe started, which would otherwise keep
        // running.
        iTween.Stop(gameObject);
        iTween.ScaleTo(ArcadeLabel, iTween.Hash("x", 0f, "y", 0f, "delay", 0.85f, "time", 0.25f, "easetype", "easeInBack"));
        // The delays are 0.85 s and 1.1 s, so the label has shrunk away before the bar collapses.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 0f, "delay", 1.1f, "time", 0.25f, "easetype", "easeInBack"));
    }
    void BounceMe() {
         iTween.ScaleTo(gameObject, iTween.Hash("y", 1.1f, "time", 0.25f, "easetype", "linear", "looptype", "pingpong"));
    }
    void SpawnStroke() {
        for (int i = 0; i < 9; i++)
        {
            GameObject StrokeClone = Instantiate(StrokePrefab);
            // Each stroke starts 12 units left of the banner at a random height, and travels 22
            // units to the right.
            StrokeClone.transform.position = new Vector2(gameObject.transform.position.x - 12f, gameObject.transform.position.y + UnityEngine.Random.Range(-0.8f, 0.75f));
            StrokeClone.transform.localScale = new Vector2(UnityEngine.Random.Range(1f, 3f), UnityEngine.Random.Range(0.35f, 1f));
            iTween.ScaleTo(StrokeClone, iTween.Hash("x", 0.5f, "y", 0.05f, "time", 0.25f, "easetype", "linear", "looptype", "pingpong"));
            iTween.MoveBy(StrokeClone, iTween.Hash("x", 22f, "delay", UnityEngine.Random.Range(0, 0.5f), "time", UnityEngine.Random.Range(2.5f, 4f), "easetype", "easeOutBack", "oncomplete", "DestroyMe"));
        }
    }
    
    void Update()
    {
        
    }
}
