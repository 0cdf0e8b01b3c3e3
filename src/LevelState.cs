/*
 * Per-level tally of kills per monster type, the score and the collected ticket id, where -1 means
 * no ticket. reset zeroes the three kill counts and the score but leaves gotTicketId unchanged.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LevelState
{
	public Dictionary<MonsterType,int> NumMonstersKilled;
	public int Score;
	public int gotTicketId = -1;
	
	public LevelState()
	{
		NumMonstersKilled = new Dictionary<MonsterType, int>();
		reset();
	}
	
	public bool gotTicket
	{
		get { return gotTicketId != -1; }
	}
	
	public int TotalNumberOfMonstersKilled
	{
		get
		{
			return NumMonstersKilled[MonsterType.King] +
					NumMonstersKilled[MonsterType.Normal] +
					NumMonstersKilled[MonsterType.Prince];
		}
	}
	
	public void reset()
	{
		NumMonstersKilled[MonsterType.King] = 0;
		NumMonstersKilled[MonsterType.Normal] = 0;
    	NumMonstersKilled[MonsterType.Prince] = 0;
    	Score = 0;
	}
}
