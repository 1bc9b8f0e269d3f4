using UnityEngine;

/// <summary>The views the battle scene holds loaded for its objects.</summary>
public class SBattleLoad : MonoBehaviour
{
    public GameObject LifePoolIcon;
}
