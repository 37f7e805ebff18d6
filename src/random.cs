/*
 * Keeps music going: whenever the AudioSource is idle, it plays a clip picked at random from
 * Songs.
 */
using UnityEngine;

[System.Serializable]
public class random : MonoBehaviour {
	//音乐随机
	public int i;
	public AudioClip[] Songs;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
		if(GetComponent<AudioSource>().isPlaying==false)
		{
		    // Repeats can happen, since i may land on the previous pick.
		    i = Random.Range(0, Songs.Length);
		    GetComponent<AudioSource>().clip=Songs[i];
		    GetComponent<AudioSource>().Play();
		}
    }

    public virtual void Main()
    {
    }
}
