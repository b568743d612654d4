/*
 * Serializable room data: name, night names, background texture and position.
 */
using UnityEngine;
using System;

[Serializable]
public class Room
{
	public string roomName;
	public string[] nightNames;
	public Texture background;
    public Vector3 position;
}
