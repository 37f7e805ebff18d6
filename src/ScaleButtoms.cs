/*
 * Its Start, Update and Main methods are empty, so it has no effect.
 */
using UnityEngine;

[System.Serializable]
public class ScaleButtoms : MonoBehaviour {

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
