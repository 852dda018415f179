/*
 * Plugs a cable end held by a player into this socket and shows a lit or unlit sprite by power
 * state. Outputs take power from powerSocket or alwaysPowered, and inputs take it from an output
 * at the far end of a cable plugged in at both ends.
 */
using System;
using UnityEngine;

public class Socket : Switch {
	public Sprite inactiveSprite;
	public Sprite activeSprite;
	public Transform reference;
	public Socket.Type type;
	public bool alwaysPowered;
	[Tooltip("Socket this socket gets power from")]
	public Socket powerSocket;
	
	private SpriteRenderer renderer;
	/// <summary>
	/// Set while an output asks its powerSocket for power, so a loop of sockets returns
	/// alwaysPowered instead of recursing forever.
	/// </summary>
	private bool tracing;
	
	public CableEnd connection { get; private set; }
	
	public Socket otherSocket {
		get {
			return connected ? connection.otherSocket : null;
		}
	}
	
	public bool connected {
		get {
			// True only when a cable end is plugged here and its other end is plugged in too.
			return connection != null && connection.otherConnected;
		}
	}
	
	public bool powered {
		get {
			// An input counts as powered only if the far socket is an output, so an input-to-input
			// cable carries nothing.
			if(type == Socket.Type.Output)
				if(powerSocket != null && powerSocket.otherSocket != this && !tracing)
					try { tracing = true; return powerSocket.powered; } finally { tracing = false; }
				else return alwaysPowered;
			else if(type == Socket.Type.Input && connected && otherSocket.type == Socket.Type.Output)
				return otherSocket.powered;
			return false;
		}
	}
	
	public override bool GetSwitchState() {
		return powered;
	}
	
	private void Awake() {
		renderer = GetComponent<SpriteRenderer>();
    }
	
    private void FixedUpdate() {
    	UpdateSprite();
    }
	
    public override bool OnUsed(UsePlayer user) {
    	if(user.holding != null && connection == null) {
    		CableEnd cableEnd = user.holding.GetComponent<CableEnd>();
    		if(cableEnd != null) {
    			// Kinematic pins the cable end at the reference point instead of letting physics
    			// move it.
    			cableEnd.body.isKinematic = true;
    			cableEnd.transform.position = reference.position;
    			cableEnd.transform.rotation = reference.rotation;
    			cableEnd.socket = this;
    			connection = cableEnd;
    			user.holding = null;
    			return true;
    		}
    	}
    	return false;
   }
    
	public void ClearConnection() {
		connection.body.isKinematic = false;
		connection.socket = null;
    	connection = null;
    }
    
	public enum Type {
		Input,
		Output
	}
	
	private void UpdateSprite() {
    	if(powered)
    		renderer.sprite = activeSprite;
    	else
    		renderer.sprite = inactiveSprite;
    }
}
