using UnityEngine;

/// <summary>The parts of a card object (a leader's too) that the battle reaches.</summary>
public class CardTemplate : MonoBehaviour
{
    public GameObject CardWrapObjTemp;
    public BoxCollider Collider;
    public GameObject FrameEffectNormal;
    public UILabel LifeLabelTemp;
}
