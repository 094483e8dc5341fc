/*
 * Holds inspector-assigned references to a scene canvas, follow camera and AI car.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{		
	[SerializeField]
	V_SceneGameCanvas m_UIManager;

	[SerializeField]
	GameObject CameraFollowCar;

	[SerializeField]
	GameObject AICar;
}
