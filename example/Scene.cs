using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part that the game's Unity scene would: builds the scripts' objects, fills their fields and runs their frames.
public class Scene
{
    const float Reach = 1.5f; // how near the player comes to the recruiter before they bump
    /// <summary>
    /// The recruiter's tag is what lets a bump open the AI screen; the tests change it to show
    /// that.
    /// </summary>
    public readonly GameObject player = new(), camera = new(), recruiter = new() { tag = "Toren.AI" }, screen = new();
    public readonly TMP_Text output;
    readonly TMP_InputField input;
    readonly Button submit;
    bool touching;

    public Scene()
    {
        // Time and Input are static, so each new Scene resets them; otherwise a pause or a held
        // key from an earlier scene would carry over.
        Time.timeScale = 1;
        Input.axes.Clear();

        var canvas = screen.AddComponent<Canvas>();
        input = screen.AddComponent<TMP_InputField>();
        output = screen.AddComponent<TMP_Text>();
        submit = screen.AddComponent<Button>();
        // The screen starts hidden; the program and the tests read activeSelf to tell whether the
        // interview is on.
        screen.SetActive(false);

        player.AddComponent<CharacterController>();
        player.AddComponent<Animator>();
        player.AddComponent<Animation>().AddClip(new AnimationClip(), "handResume");
        player.AddComponent<playerMovement>().AIScreen = canvas;

        var follow = camera.AddComponent<cameraFollow>();
        follow.playerTransform = player.transform;
        follow.offset = new Vector3(0, 3, -6);

        recruiter.transform.position = new Vector3(0, 0, 5);
        var ai = recruiter.AddComponent<AIRecruiter>();
        ai.userInputField = input;
        ai.aiOutputField = output;
        ai.submitButton = submit;
        ai.AIScreen = canvas;

        // Start is sent only after every field above is set, so no script starts with them empty.
        foreach (var gameObject in new[] { player, camera, recruiter })
            gameObject.SendMessage("Start");
    }

    public void Frame(float seconds)
    {
        // Only the unscaled time is set; deltaTime follows timeScale, so a paused game moves
        // nothing.
        Time.unscaledDeltaTime = seconds;
        player.SendMessage("Update");
        camera.SendMessage("Update");
        bool near = (recruiter.transform.position - player.transform.position).magnitude < Reach;
        // OnCollisionEnter is sent only on the frame the player first comes within Reach; staying
        // near sends nothing more.
        if (near && !touching)
            player.SendMessage("OnCollisionEnter", new Collision { gameObject = recruiter });
        touching = near;
    }

    // Holds the keys of a line of w, a, s and d for the given seconds, at 60 frames a second.
    public void Walk(string keys, float seconds)
    {
        Input.axes["Horizontal"] = (keys.Contains('d') ? 1 : 0) - (keys.Contains('a') ? 1 : 0);
        Input.axes["Vertical"] = (keys.Contains('w') ? 1 : 0) - (keys.Contains('s') ? 1 : 0);
        // One second gives 60 frames, and 1/60 of a second gives one.
        for (int frame = 0; frame < seconds * 60; frame++)
            Frame(1 / 60f);
        Input.axes.Clear();
    }

    // Types the line into the AI screen, clicks its button and gives the recruiter's text.
    public string Answer(string line)
    {
        input.text = line;
        submit.onClick.Invoke();
        return output.text;
    }
}
