/*
 * Viper's AIDriver car: topSpeed 34, between AI_Script and AI_Script2.
 */
using System;

[Serializable]
public class AI_Script1 : AIDriver<AI_Script1>
{
	public AI_Script1()
	{
		topSpeed = 34f;
	}
}
