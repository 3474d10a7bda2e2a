/*
 * Runs a menu with a cursor, active, over three rows. Row 0 lets left and right change the static
 * level within 0 to 2. Space on row 1 loads "Conversation", space on row 2 quits, and Cancel loads
 * "Stage1-1". The static fields keep their values across scene loads; TutorialController also
 * writes stage. Icon redraws every highlight at Start and after any key press.
 */
using UnityEngine;

public class StartController : MonoBehaviour
{
    public static int level;
    public static int stage;
    public static int boss;
    public GameObject[] icon0;
    public GameObject[] icon1;
    public GameObject[] icon2;
    public GameObject starttex;
    public GameObject leveltex;
    public AudioClip es1;
    public AudioClip es2;
    public static int hp = 1;
    private int active = 0;
    public GameObject MC;


    // Use this for initialization
    void Start()
    {
        Icon();
        hp = 1;
        boss = 0;
    }


    /// <summary>
    /// icon0 has two halves of equal length, and only the icon for the current level shows. It
    /// comes from the first half while the cursor is on row 0 and from the second half otherwise.
    /// Example: with 6 entries (len 3), level 1 and active 2, only icon0[4] is shown.
    /// </summary>
    void Icon()
    {
        int i;
        int len = icon0.Length / 2;
        for (i = 0; i < len; i++)
        {

            if (i == level)
            {
                if (active == 0)
                {
                    icon0[i].SetActive(true);
                    icon0[i + len].SetActive(false);
                }
                else {
                    icon0[i].SetActive(false);
                    icon0[i + len].SetActive(true);
                }
            }
            else {
                icon0[i].SetActive(false);
                icon0[i + len].SetActive(false);
            }
        }

        // icon1 and icon2 are pairs in which element 1 shows only while the cursor is on that row.
        if (active == 1)
        {
            icon1[0].SetActive(false);
            icon1[1].SetActive(true);
        }
        else
        {
            icon1[0].SetActive(true);
            icon1[1].SetActive(false);
        }

        if (active == 2)
        {
            icon2[0].SetActive(false);
            icon2[1].SetActive(true);
        }
        else
        {
            icon2[0].SetActive(true);
            icon2[1].SetActive(false);
        }

        if (active == 0)
        {
            starttex.SetActive(false);
            leveltex.SetActive(true);
        }
        else {
            starttex.SetActive(true);
            leveltex.SetActive(false);
        }

    }

    void Update()
    {

        // Each key check is independent, so several keys pressed in one frame are all handled in
        // order.
        if (Input.anyKeyDown)
        {
            AudioSource audio = MC.GetComponent<AudioSource>();
            if (Input.GetKeyDown("space") && active == 1)
            {
                audio.PlayOneShot(es2);
                stage = 0;
                UnityEngine.SceneManagement.SceneManager.LoadScene("Conversation");
            }
            if (Input.GetKeyDown("space") && active == 2)
            {
                audio.PlayOneShot(es2);
                Application.Quit();
            }

            if (Input.GetButtonDown("Cancel"))
            {
                audio.PlayOneShot(es2);
                stage = 1;
                UnityEngine.SceneManagement.SceneManager.LoadScene("Stage1-1");
            }

            if (Input.GetKeyDown("up"))
            {
                // The value is stepped and then clamped, so at a limit it stays put and no cursor
                // sound plays. The sound marks only a real move.
                active--;

                if (active < 0)
                {
                    active = 0;
                }
                else {
                    audio.PlayOneShot(es1);
                }

            }
            if (Input.GetKeyDown("down"))
            {
                active++;

                if (active > 2)
                {
                    active = 2;
                }
                else
                {
                    audio.PlayOneShot(es1);
                }
            }

            if (Input.GetKeyDown("left") && active == 0)
            {
                // The same step-then-clamp pattern keeps level between 0 and 2.
                level--;

                if (level < 0)
                {
                    level = 0;
                }
                else {
                    audio.PlayOneShot(es1);
                }
            }
            if (Input.GetKeyDown("right") && active == 0)
            {
                level++;

                if (level > 2)
                {
                    level = 2;
                }
                else
                {
                    audio.PlayOneShot(es1);
                }
            }


            Icon();

        }
    }
}
