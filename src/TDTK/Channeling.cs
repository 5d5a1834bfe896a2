/*
 * Holds four serializable float settings for channelled damage; Clone returns a new instance
 * carrying the same four values.
 */
using UnityEngine;

using TDTK;

namespace TDTK{
	[System.Serializable]
	public class Channeling{
		public float baseDmg;
		
		public float timePerCharge;
		public float dmgIncreasePerTime;
		public float maxDmg;
		
		public Channeling(){}
		
		//create a new deep copy of this instance
		public Channeling Clone(){
			return new Channeling{
				baseDmg=baseDmg,
				timePerCharge=timePerCharge, dmgIncreasePerTime=dmgIncreasePerTime, maxDmg=maxDmg,
			};
		}
	}
}
