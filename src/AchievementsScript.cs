/*
 * Counts game events that other scripts send to it by name through SendMessage, and turns them
 * into platform achievements. One-off achievements go through Social.ReportProgress at 100 percent
 * when a counter first reaches its threshold. Incremental ones get one step per event on the
 * Google Play Games platform. The counters are plain fields that start at zero whenever this
 * component is created and are not saved here, so "first" means first in this component's
 * lifetime. Every report callback ignores its success flag.
 */
using UnityEngine;

public class AchievementsScript : MonoBehaviour {

	//MOJE INT PROMENNE
	private int pocetSpusteni = 0;
	private int pocetMrtvychSebevrahu = 0;
	private int pocetMrtvychVypadlych = 0;
	private int pocetVybuchlejchBomb = 0;
	private int pocetMrtvychPasazeru = 0;
	private int pocetZachranenychSebevrahu = 0;
	private int pocetStanicBezZabiti = 0;
	private int pocetPerfectTimu = 0;

	private void DalsiSpusteni(){
		// CameraStation.Start sends this. The first call reports the one-off achievement, and
		// every call adds one step to the incremental one.
		pocetSpusteni++;
		if (pocetSpusteni == 1) {
			UnityEngine.Social.ReportProgress("ACHIEVEMENT_FIRST_TIME_PLAYING_ID", 100.0f, (bool success) => {
			});
		}
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_BECOME_A_REGULAR_ID",
		                                                                1, (bool success) => {
		});
	}

	private void DalsiMrtvej(string mrtvola){


		if (mrtvola == "sebevrah") {
			pocetMrtvychSebevrahu++;
			// This kind of death resets the no-kill streak to -1, so 51 later station calls are
			// needed to reach 50. The other two kinds reset it to 0, so 50 calls are enough after
			// them.
			pocetStanicBezZabiti=-1;
		} else if (mrtvola == "vypadlej") {
			pocetMrtvychVypadlych++;
			pocetStanicBezZabiti=0;
		} else if (mrtvola == "bomba") {
			pocetVybuchlejchBomb++;
			pocetMrtvychPasazeru+=20;
			pocetStanicBezZabiti=0;
		}

		// Each recognized kind adds exactly one to this sum, so it equals 1 only on the first
		// recognized death. An unrecognized string changes no counter but still sends both
		// increments below.
		if (pocetMrtvychSebevrahu + pocetMrtvychVypadlych + pocetVybuchlejchBomb == 1) {
			UnityEngine.Social.ReportProgress("ACHIEVEMENT_FIRST_DEATH_ID", 100.0f, (bool success) => {
			});
		} 

		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SERIAL_MURDERER_ID",
		                                                                1, (bool success) => {
		});
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_MASS_MURDERER_ID",
		                                                                1, (bool success) => {
		});
	}

	private void DalsiZachranenej(){
		pocetZachranenychSebevrahu++;

		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_SUICIDE_THERAPIST_ID",
		                                                       1, (bool success) => {

		});
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_BLACK_SPOT_ELIMINATOR_ID",
		                                                       1, (bool success) => {
		});

	}

	private void DalsiStaniceBezZabiti(){
		pocetStanicBezZabiti++;
		// Because this tests equality, the report fires once per streak, on the 50th call since
		// the last reset.
		if(pocetStanicBezZabiti == 50){
			UnityEngine.Social.ReportProgress("ACHIEVEMENT_CANT_KILL_ME_ID", 100.0f, (bool success) => {
			});
		}
	}

	private void PerfectTime(){
		pocetPerfectTimu ++;

		if(pocetPerfectTimu == 1){
			UnityEngine.Social.ReportProgress("ACHIEVEMENT_PERFECT_TIMING_ID", 100.0f, (bool success) => {
			});
		}



		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_RIGHT_PLACE_IN_RIGHT_TIME_ID",
		                                                       1, (bool success) => {
		});
	}

	private void Explorer(){
		UnityEngine.Social.ReportProgress("ACHIEVEMENT_NATIONAL_ROUTE_EXPLORER_ID", 100.0f, (bool success) => {
		});
	}

	private void WellOff(){
		UnityEngine.Social.ReportProgress("ACHIEVEMENT_BIG_SHOT_ID", 100.0f, (bool success) => {
		});
	}

	private void Pyrotechnician(){
		UnityEngine.Social.ReportProgress("ACHIEVEMENT_BOMB_SQUAD_ID", 100.0f, (bool success) => {
		});
	}
}
