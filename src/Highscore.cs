/*
 * Plain data record pairing a player name with a height score.
 */
using UnityEngine;

public class Highscore {
	public string Name {get;set;}
	public int Height {get;set;}
}
