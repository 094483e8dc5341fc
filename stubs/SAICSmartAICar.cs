// Stand-in for the bought AI-car asset's controller, which drives the robber's car: it drives
// nothing; the scripts only switch it on and off and reach its car through gameObject.
using UnityEngine;

public class SAICSmartAICar : MonoBehaviour { }
