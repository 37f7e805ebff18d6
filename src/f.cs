/*
 * Each frame sets this camera's culling mask by network role: server or client sees layer 0 plus
 * its own layer, and disconnected sees layer 0 alone.
 */
using System;
using UnityEngine;

[System.Serializable]
public class f : MonoBehaviour
{
	public int ServerMask = 14;
	public int ClientMask = 15;
	public int Player = 9;

	public void Start ()
	{
	}
	
	public void Update (){
		if (Network.peerType == NetworkPeerType.Server) {
			// ServerMask 14 gives (1<<14)|1, that is 16385.
			GetComponent<Camera>().cullingMask = ( 1 <<  ServerMask | 1); 
		}
		if (Network.peerType == NetworkPeerType.Client) {
			GetComponent<Camera>().cullingMask = ( 1 <<  ClientMask | 1); 
		}
		if (Network.peerType == NetworkPeerType.Disconnected) {
			GetComponent<Camera>().cullingMask = 1;
		}
	}
	
	public void Main() {}
}
