using UnityEngine;

/// <summary>Builds a leader's card object from its class root view.</summary>
public class ClassCardCreator : CardCreatorBase
{
    private readonly GameObject _rootObject;

    public ClassCardCreator(GameObject rootObject)
    {
        _rootObject = rootObject;
    }

    public GameObject LoadRootObject()
    {
        return _rootObject;
    }
}
