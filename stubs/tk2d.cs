// Stand-in for the tk2d 2D toolkit: sprites, text meshes, sprite animators and buttons, with no
// renderer. A new text prints as "Name: text"; a button sends its message when the start taps it.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string shownText = "";

    public Color color = new Color(1f, 1f, 1f);

    public string text
    {
        get => shownText;
        set
        {
            if (value != shownText)
                Console.WriteLine(name + ": " + value);
            shownText = value;
        }
    }
}

/// <summary>A clip plays for ClipLength seconds where the scene sets one, else it loops.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    [SerializeField] private float ClipLength;
    private string clip;
    private float playedFor;

    public void Play(string name)
    {
        clip = name;
        playedFor = 0f;
    }

    public bool IsPlaying(string name) => clip == name && (ClipLength <= 0f || playedFor < ClipLength);

    private void Update() => playedFor += Time.deltaTime;
}

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName;

    /// <summary>A tap the start delivers: sends the message only while the button is enabled and its object active.</summary>
    public bool Tap()
    {
        if (!enabled || !gameObject.activeInHierarchy)
            return false;
        targetObject.SendMessage(messageName);
        return true;
    }
}
