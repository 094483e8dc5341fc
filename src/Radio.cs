using UnityEngine;

/// <summary>
/// The police car's radio: plays the mission-completed message.
/// </summary>
public class Radio : MonoBehaviour
{
    [SerializeField]
    AudioSource m_asCompleted;

    public void Completed()
    {
        Debug.Log("Radio.Completed()");
        m_asCompleted.Play();
    }
}
