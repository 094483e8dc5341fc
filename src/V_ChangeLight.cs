/*
 * Flashes two groups of lights by swapping which half of m_goLights is active every 0.2 seconds.
 * The first half holds Length/2 items (rounded down) and the second half holds the rest, so with 5
 * lights items 0–1 alternate with items 2–4. m_iIndex records which half was lit last. The Invoke
 * chain reschedules itself on every call, including while the component is disabled.
 */
using UnityEngine;

public class V_ChangeLight : MonoBehaviour {

    [SerializeField]
    GameObject[] m_goLights;
	[SerializeField]
	byte m_iIndex;

	void Start(){
		if (m_goLights == null || m_goLights.Length == 0) {
			Debug.Log ("ChangeLight.Start() m_goLights is null or Length = 0");
			// With no lights, the component removes itself before the Invoke chain is started.
			Destroy (this);
			return;
		}
        Invoke("switchLight", 0.2f);
	}
    void switchLight(){
        // While disabled the lights keep still, and the check repeats until the component is enabled.
        if (!enabled)
        {
            Invoke("switchLight", 0.2f);
            return;
        }
        // When m_iIndex is 0, the second half is lit and the flag flips to 1; otherwise the
        // opposite happens.
        if (m_iIndex == 0)
        {
            for (byte i = 0; i < m_goLights.Length / 2; i++)
            {
                m_goLights[i].gameObject.SetActive(false);
            }
            for (int i = m_goLights.Length / 2; i < m_goLights.Length; i++)
            {
                m_goLights[i].gameObject.SetActive(true);
            }
            m_iIndex = 1;
            
        }
        else
        {
            for (byte i = 0; i < m_goLights.Length / 2; i++)
            {
                m_goLights[i].gameObject.SetActive(true);
            }
            for (int i = m_goLights.Length / 2; i < m_goLights.Length; i++)
            {
                m_goLights[i].gameObject.SetActive(false);
            }
            m_iIndex = 0;
        }
        Invoke("switchLight", 0.2f);
    }
}
