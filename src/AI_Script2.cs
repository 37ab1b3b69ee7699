/*
 * Cobra's AIDriver car: topSpeed 32, between AI_Script1 and AI_Script3.
 */
using System;

[Serializable]
public class AI_Script2 : AIDriver<AI_Script2>
{
	public AI_Script2()
	{
		topSpeed = 32f;
	}
}
