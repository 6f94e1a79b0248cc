/*
 * Gives typed static properties for localization terms. Each getter passes a fixed term key to
 * Get, which forwards every option to LocalizationManager.GetTranslation. Nested classes group
 * terms by the prefix before the slash, so ContainerMenu.Large looks up "ContainerMenu/Large".
 * Nothing is cached, so every property read performs a fresh lookup.
 */
using UnityEngine;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		/// <summary>
		/// Every argument is forwarded in order and unchanged. The properties below pass the same
		/// values as these defaults, so they behave like a call that gives only the term.
		/// </summary>
		public static string Get( string Term, bool FixForRTL=true, int maxLineLengthForRTL=0, bool ignoreRTLnumbers=true, bool applyParameters=false, GameObject localParametersRoot=null, string overrideLanguage=null )
		{
			return LocalizationManager.GetTranslation( Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage );
		}

		/// <summary>
		/// Each key is the class name, a slash and the property name written as a literal. Only the
		/// literal is looked up, so renaming a property alone leaves its lookup unchanged.
		/// </summary>
		public static class ContainerMenu
		{
			public static string Extra
			{
				get
				{
					return ScriptLocalization.Get( "ContainerMenu/Extra", true, 0, true, false, null, null );
				}
			}

			public static string Insane
			{
				get
				{
					return ScriptLocalization.Get( "ContainerMenu/Insane", true, 0, true, false, null, null );
				}
			}

			public static string Large
			{
				get
				{
					return ScriptLocalization.Get( "ContainerMenu/Large", true, 0, true, false, null, null );
				}
			}

			public static string MediumPack
			{
				get
				{
					return ScriptLocalization.Get( "ContainerMenu/MediumPack", true, 0, true, false, null, null );
				}
			}

			public static string SamllPack
			{
				get
				{
					return ScriptLocalization.Get( "ContainerMenu/SamllPack", true, 0, true, false, null, null );
				}
			}
		}

		/// <summary>
		/// Garage terms follow the same pattern, with two lookups under the Garage prefix.
		/// </summary>
		public static class Garage
		{
			public static string HaveCustomisation
			{
				get
				{
					return ScriptLocalization.Get( "Garage/HaveCustomisation", true, 0, true, false, null, null );
				}
			}

			public static string DefaultColor
			{
				get
				{
					return ScriptLocalization.Get( "Garage/DefaultColor", true, 0, true, false, null, null );
				}
			}
		}

		/// <summary>
		/// Quest terms come in One/Total pairs for several goals, plus standalone entries. Each
		/// getter is a separate lookup, so reading several of them in one frame repeats the
		/// translation work.
		/// </summary>
		public static class Quest
		{
			public static string BlastBusTotal
			{
				get
				{
					return ScriptLocalization.Get( "Quest/BlastBusTotal", true, 0, true, false, null, null );
				}
			}

			public static string BlastNPCOne
			{
				get
				{
					return ScriptLocalization.Get( "Quest/BlastNPCOne", true, 0, true, false, null, null );
				}
			}

			public static string BlastNPCTotal
			{
				get
				{
					return ScriptLocalization.Get( "Quest/BlastNPCTotal", true, 0, true, false, null, null );
				}
			}

			public static string CrushStuffBigOne
			{
				get
				{
					return ScriptLocalization.Get( "Quest/CrushStuffBigOne", true, 0, true, false, null, null );
				}
			}

			public static string CrushStuffBigTotal
			{
				get
				{
					return ScriptLocalization.Get( "Quest/CrushStuffBigTotal", true, 0, true, false, null, null );
				}
			}

			public static string CrushStuffOne
			{
				get
				{
					return ScriptLocalization.Get( "Quest/CrushStuffOne", true, 0, true, false, null, null );
				}
			}

			public static string CrushStuffTotal
			{
				get
				{
					return ScriptLocalization.Get( "Quest/CrushStuffTotal", true, 0, true, false, null, null );
				}
			}

			public static string CrushTreeOne
			{
				get
				{
					return ScriptLocalization.Get( "Quest/CrushTreeOne", true, 0, true, false, null, null );
				}
			}

			public static string CrushTreeTotal
			{
				get
				{
					return ScriptLocalization.Get( "Quest/CrushTreeTotal", true, 0, true, false, null, null );
				}
			}

			public static string DistanceOne
			{
				get
				{
					return ScriptLocalization.Get( "Quest/DistanceOne", true, 0, true, false, null, null );
				}
			}

			public static string DistanceTotal
			{
				get
				{
					return ScriptLocalization.Get( "Quest/DistanceTotal", true, 0, true, false, null, null );
				}
			}

			public static string HighScore
			{
				get
				{
					return ScriptLocalization.Get( "Quest/HighScore", true, 0, true, false, null, null );
				}
			}

			public static string MaxCombo
			{
				get
				{
					return ScriptLocalization.Get( "Quest/MaxCombo", true, 0, true, false, null, null );
				}
			}

			public static string NextQuest
			{
				get
				{
					return ScriptLocalization.Get( "Quest/NextQuest", true, 0, true, false, null, null );
				}
			}

			public static string NoDamageScore
			{
				get
				{
					return ScriptLocalization.Get( "Quest/NoDamageScore", true, 0, true, false, null, null );
				}
			}

			/// <summary>
			/// Like every getter here, this passes applyParameters as false. Callers that need
			/// parameters must call Get themselves with it set to true.
			/// </summary>
			public static string PlayNTimes
			{
				get
				{
					return ScriptLocalization.Get( "Quest/PlayNTimes", true, 0, true, false, null, null );
				}
			}
		}
	}
}
