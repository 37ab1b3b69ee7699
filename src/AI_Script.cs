/*
 * Falcon's AIDriver car: topSpeed 36, above AI_Script1 to AI_Script3.
 */
using System;

[Serializable]
public class AI_Script : AIDriver<AI_Script>
{
	public AI_Script()
	{
		topSpeed = 36f;
	}
}
