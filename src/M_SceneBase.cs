/*
 * Scene UI base that shows saved money and star counts, plays click sounds, pauses, loads scenes
 * and keeps one background music source alive across scene loads. In Awake, the first scene that
 * supplies a music source hands it to a static field marked DontDestroyOnLoad. Later scenes
 * destroy their own copy, so the music button always toggles that one persisting source.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class M_SceneBase : MonoBehaviour 
{
    [SerializeField]
    private Text moneyText;

    [SerializeField]
    private Text starText;

    public AudioSource m_asClickSound;

    public AudioSource m_asBackgroundMusic;
    /// <summary>
    /// Index 0 is shown while music is stopped, index 1 while it plays.
    /// </summary>
    public Sprite[] m_sprBackgroundMusics;
    public Button m_btnBackgroundMusic;
    /// <summary>
    /// Shared by every instance in every scene; set once in Awake.
    /// </summary>
    static AudioSource g_asBackgroundMusic;

    public void PlayClickSound()
    {
        m_asClickSound.Play();
    }

    public void ButtonClick_Pause()
    {
        Debug.Log("M_SceneBase.ButtonClick_Pause()");
        PlayClickSound();

        // Toggles between paused and normal speed; any other scale, such as 0.5, becomes 1.
        Time.timeScale = Time.timeScale == 1 ? 0 : 1;
    }

    public void ButtonClick_MainMenu()
    {
        Debug.Log("M_SceneBase.ButtonClick_MainMenu()");
        PlayClickSound();
        // Reset before loading, since time scale carries over and a paused game would start
        // frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void ButtonClick_LevelSelect()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        Debug.Log("M_SceneBase.ButtonClick_LevelSelect()");
        PlayClickSound();
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    public void ButtonClick_MenuLevelSelect()
    {
        Debug.Log("M_SceneBase.ButtonClick_LevelSelect()");
        PlayClickSound();
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    public void ButtonClick_Retry()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        Debug.Log("M_SceneBase.ButtonClick_Retry()");
        PlayClickSound();
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void Awake()
    {
        // A missing PlayerPrefs key reads as 0.
        if (moneyText)
            moneyText.text = PlayerPrefs.GetInt("money").ToString();

        if (starText)
            starText.text = PlayerPrefs.GetInt("star").ToString();

        if (g_asBackgroundMusic == null)
        {
            if (m_asBackgroundMusic != null)
            {
                g_asBackgroundMusic = m_asBackgroundMusic;
                DontDestroyOnLoad(g_asBackgroundMusic.gameObject); 
            }
            else if(Debug.isDebugBuild)
                Debug.Log("M_SceneBase.Start() g_asBackgroundMusic == null && m_asBackgroundMusic == null");
        }
        else if (m_asBackgroundMusic != null)
        {
            // A persisting source already exists, so this scene's duplicate is removed to avoid
            // two tracks playing.
            Destroy(m_asBackgroundMusic.gameObject);
        }

        if (m_btnBackgroundMusic)
        {
            // The icon follows the persisting source's state, not this scene's own field.
            if (g_asBackgroundMusic && g_asBackgroundMusic.isPlaying)
                m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[1];
            else
                m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[0];
        }
    }

    public void ButtonMusic_OnClick()
    {
        if (g_asBackgroundMusic)
        {
            if (g_asBackgroundMusic.isPlaying)
            {
                if (Debug.isDebugBuild)
                    Debug.Log("M_SceneBase.ButtonMusic_OnClick() isPlaying");
                // Unlike Awake, this path assumes the button and both sprites are assigned.
                m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[0];
                g_asBackgroundMusic.Stop();
            }
            else
            {
                if (Debug.isDebugBuild)
                    Debug.Log("M_SceneBase.ButtonMusic_OnClick() !isPlaying");
                m_btnBackgroundMusic.image.sprite = m_sprBackgroundMusics[1];
                g_asBackgroundMusic.Play();
            }
        }
        else
        {
            if (Debug.isDebugBuild)
                Debug.LogError("M_SceneBase.ButtonMusic_OnClick() g_asBackgroundMusic is null");
        }
    }
}
