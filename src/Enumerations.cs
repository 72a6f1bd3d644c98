/*
 * Serializable enums for cars, decoration types, characters and challenges; CARS and
 * DECORATIONTYPES fix each integer explicitly, while the other two number from zero in the order
 * listed.
 */
using System;

		[System.Serializable]
		public enum CARS {
			LanciaStratos = 0,
			LanciaAurelia = 1,
			Fiat127 = 2,
			CitroenSM = 3,
			Datsun240z = 4,
			LotusEsprit = 5,
			FordCapri = 6,
			Renault4GTL = 7,
			Citroen2cv = 8,
			VolkswagenTransporter = 9,
			InnocentiMini = 10,
			PiaggioApe = 11,
			Police = 12
		}
        [System.Serializable]
		public enum DECORATIONTYPES {
			is3D = 0,
			is2D = 1,
			isBillboard = 2
		}
        [System.Serializable]
        public enum CHARACTERS {
			/// <summary>
			/// Numbering is implicit here: Lella is 0 and Hippie is 13, so inserting a name shifts
			/// every later value.
			/// </summary>
			Lella,
            Olga,
			Angelo,
			Edoardo,
			Valerio,
			Jacky,
			Cecchini,
			Lenzi,
			Benny,
			Duccio,
			Loic,
			Lorenza,
			Giovanni,
            Hippie
		}
        [System.Serializable]
		public enum CHALLENGES {
            C0_Tutorial,
			C1_Dialogue,
            C2_AvoidAccidents,
            C3_RaceDuel,
            C4_TimeTrial,
            C5_TailCar,
            C6_RobberyStop,
            C7_PoliceChase,
            C8_BigRace,
            C9_HospitalStop
		}
