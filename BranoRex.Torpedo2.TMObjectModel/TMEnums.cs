using System;
using System.Xml.Serialization;

namespace BranoRex.Torpedo2.TMObjectModel
{
	///<summary>
	/// TorpedoCommon::EnumCRUD - Enum for CRUD operations.
	///</summary>
	[Serializable()]
	public enum EnumCRUD : int
	{
		Create,
		Read,
		Update,
		Delete
	}

	///<summary>
	/// TorpedoCommon::EnumAuthorization - Enum for authorization types.
	///</summary>
	[Serializable()]
	public enum EnumAuthorization : int
	{
		[XmlEnum("Impersonate")]
		Impersonate,

		/// <summary>
		/// The XML text contains a space, unlike the member name.
		/// </summary>
		[XmlEnum("Delegate Caller")]
		Delegate_Caller,
	}

	///<summary>
	/// TorpedoCommon::EnumImpact - Enum for impact ratings.
	///</summary>
	[Serializable()]
	public enum EnumImpact : int
	{
		/// <summary>
		/// Ratings run from 1 to 3, so a larger number means a higher rating. The default value 0
		/// names no member.
		/// </summary>
		[XmlEnum("High")]
		High = 3,

		[XmlEnum("Medium")]
		Medium = 2,

		[XmlEnum("Low")]
		Low = 1
	}

	///<summary>
	/// TorpedoCommon::EnumProbability - Enum for probability ratings.
	///</summary>
	[Serializable()]
	public enum EnumProbability : int
	{
		[XmlEnum("High")]
		High = 3,

		[XmlEnum("Medium")]
		Medium = 2,

		[XmlEnum("Low")]
		Low = 1
	}

	///<summary>
	/// TorpedoCommon::EnumRisk - Enum for risk responses.
	///</summary>
	[Serializable()]
	public enum EnumRisk : int
	{
		/// <summary>
		/// The numbers do not follow declaration order. XML stores the names given here, while
		/// casts to int see None as -1 and Avoid as 0.
		/// </summary>
		[XmlEnum("None")]
		None = -1,

		[XmlEnum("Accept")]
		Accept = 3,

		[XmlEnum("Avoid")]
		Avoid = 0,

		[XmlEnum("Reduce")]
		Reduce = 1,

		[XmlEnum("Transfer")]
		Transfer = 2
	}


	///<summary>
	/// TorpedoCommon::EnumThreatType - Enum for threat type
	///</summary>
	[Serializable()]
	public enum EnumThreatType : int
	{
		[XmlEnum("Confidentiality")]
		Confidentiality,

		[XmlEnum("Integrity")]
		Integrity,

		[XmlEnum("Availability")]
		Availability
	}

	///<summary>
	/// TorpedoCommon::EnumThreatsSort - Enum for threat sorting.
	///</summary>
	[Serializable()]
	public enum EnumThreatsSort : int
	{
		RiskResponse,
		BusinessImpact,
		Probability,
		RiskRating
	}

	///<summary>
	/// TorpedoCommon::EnumAllowedOperations - Enum for allowed operations in a node.
	///</summary>
	[Serializable()]
	public enum EnumAllowedOperations : int
	{
		/// <summary>
		/// Delete is 0, so it is the default value of this type.
		/// </summary>
		Delete,
		Cut,
		Copy,
		Paste,
		Move,
		HaveChildren
	}
	///<summary>
	/// TMNodeTypes
	///</summary>
	[Serializable()]
	public enum TMNodeType:int
	{
		/// <summary>
		/// NonEditable is 0, so it is the default value of this type.
		/// </summary>
		NonEditable,
		Editable
	}
}
