/*
 * Moves two bodies toward each other each time the space key is released or the first touch ends,
 * and freezes or unfreezes them when the global stop and start events fire. Start caches both
 * Rigidbody2D components, which GameOver, StartGame and Update all use. The game flag only decides
 * whether a touch release counts toward the achievement.
 */
using UnityEngine;
using UnityEngine.Events;

public class InputController : MonoBehaviour {
	public GameObject b;
    public GameObject r;

    private Rigidbody2D blue;
    private Rigidbody2D red;

    public float tapForce = 1f;

    private bool game;

    void Start()
    {
        blue = b.GetComponent<Rigidbody2D>();
        red = r.GetComponent<Rigidbody2D>();
        // GameOver makes both bodies Static and saves; StartGame makes them Dynamic again.
        Global.stopGame.AddListener(GameOver);
        Global.startGame.AddListener(StartGame);
        game = true;
    }

    void GameOver()
    {
        blue.bodyType = RigidbodyType2D.Static;
        red.bodyType = RigidbodyType2D.Static;
        game = false;
        SaveManager.Instance.Save();
    }

    void StartGame()
    {
        blue.bodyType = RigidbodyType2D.Dynamic;
        red.bodyType = RigidbodyType2D.Dynamic;
        game = true;
    }

	void Update () {
        if (Input.GetKeyUp("space"))
        {
            // Velocity is zeroed first so each tap gives the same push whatever the earlier
            // motion: blue goes right and red goes left by tapForce.
            blue.velocity = Vector3.zero;
            red.velocity = Vector3.zero;
            blue.AddForce(Vector3.right * tapForce, ForceMode2D.Force);
            red.AddForce(-Vector3.right * tapForce, ForceMode2D.Force);
        }

        if (Input.touchCount > 0)
        {
            // Only the first touch is read, and its Began and Moved phases do nothing.
            switch (Input.GetTouch(0).phase)
            {
                case TouchPhase.Began:
                    break;

                case TouchPhase.Moved:
                    break;

                case TouchPhase.Ended:
                    // Space-key taps never count toward the achievement; only touch releases while
                    // the game runs do.
                    if (game)
                    {
                        PlayGameScript.IncrementAchievement("JUMP_ACHIEVEMENT_ID", 1);
                    }
                    blue.velocity = Vector3.zero;
                    red.velocity = Vector3.zero;
                    blue.AddForce(Vector3.right * tapForce, ForceMode2D.Force);
                    red.AddForce(-Vector3.right * tapForce, ForceMode2D.Force);
                    break;
            }
        }
    }
}
