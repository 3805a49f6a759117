using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the particle effects spawned on screen.
/// </summary>
public class CFX_Demo_New : MonoBehaviour
{
    public List<GameObject> onScreenParticles = new List<GameObject>();
}
