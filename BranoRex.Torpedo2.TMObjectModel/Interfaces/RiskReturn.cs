/*
 * Carries a risk result as an impact and probability pair plus rating parameters, whose hashtable
 * starts empty rather than null. MarshalByRefObject lets callers in other application domains use
 * it by reference.
 */
using System;

namespace BranoRex.Torpedo2.TMObjectModel.Interfaces
{
	public class RiskReturn : MarshalByRefObject
	{
		private EnumImpact oImpact;
		private EnumProbability oProbability;

		public EnumImpact Impact
		{
			get {	return oImpact;	}
			set	{		oImpact = value;	}
		}

		public EnumProbability Probability
		{
			get {	return oProbability;}
			set	{		oProbability = value;	}
		}

		public XMLHashTable RiskRatingParams
		{
			get {	return objParams;}
			set	{		objParams = value;}
		}
		XMLHashTable objParams = new XMLHashTable();
	}
}
