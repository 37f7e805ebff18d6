/*
 * Once at start, sets this renderer's main texture to a randomly chosen LWPTex entry.
 */
using UnityEngine;

[System.Serializable]
public class RandomMat : MonoBehaviour {
	public Texture[] LWPTex;

    public virtual void Start()
    {
		// The integer overload of Range excludes Length, so Rand is always a valid index.
		int Rand=Random.Range(0,LWPTex.Length);
		this.GetComponent<Renderer>().material.SetTexture("_MainTex", LWPTex[Rand]);
    }

    public virtual void Main()
    {
    }
}
