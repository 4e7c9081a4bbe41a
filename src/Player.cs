/*
 * Holds one leaderboard entry: a score, rank and user ID fixed at construction, and a name that
 * stays null until SetName is called.
 */
using System;

public class Player
{
	private long score;
	private int rank;
	private String userID;
	private String name;
	
	public Player (long score, int rank, String userID)
	{
		this.score = score;
		this.rank = rank;
		this.userID = userID;
	}
	
	public long GetScore() {
		return score;
	}
	
	public int GetRank() {
		return rank;
	}
	
	public String GetUserID() {
		return userID;
	}
	
	public String GetName() {
		return name;
	}
	
	public void SetName(String name) {
		this.name = name;
	}
}
