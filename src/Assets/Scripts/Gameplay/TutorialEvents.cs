using UnityEngine;

//tutorial event, for the tutorial-manager script to receive events from various tutorials 
//(and other interested parties, like the kickup count in ball manager)
		
public enum TutorialEvents
{
	TE_KICKUP,			//a kickup was recorded
	TE_BALLDROPPED,		//kickup count was reset
	TE_BALL_OFFSCREEN,	//kickup count was reset
	TE_KICK,			//balls kicked, bool component is whether its first kick
	TE_KICK_RECEIVED,	//balls kick animation received
	TE_TRIGGER_HIT,		//some tutorial trigger was hit
	TE_TARGET_HIT,		//specifically we hit a target
	
	/// <summary>
	/// Count of events. Keep it last so its value equals the number of entries above it.
	/// </summary>
	TE_NUM_EVENTS		//tally
	
};
