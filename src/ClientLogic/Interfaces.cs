/*
 * Declares per-frame manager update hooks, XML loading contracts, a switchable debug drawer and a
 * direction enum.
 */
using System.Xml;

namespace ClientLogic
{
	public interface IManagerFixedUpdater
	{
		void FixedUpdate();
	}

	public interface IManagerLateUpdater
	{
		void LateUpdate();
	}

	public interface IManagerUpdater
	{
		void Update();
	}
}

namespace ClientLogic.NXml
{
	public interface IXmlDataObject
	{
		void ReadXml();
	}

	namespace NCharacter.NSetting
	{
		public interface ILoader
		{
			void Execute(XmlNode xmlNode);
		}
	}

	namespace NCharacter.NAnimation
	{
		using NData;

		public interface ILoader
		{
			/// <summary>
			/// Unlike the setting loader, the animation loader receives the Frame to fill alongside
			/// the XML node.
			/// </summary>
			void Execute(XmlNode xmlNode, Frame frame);
		}
	}
}

namespace ClientLogic.NDebug
{
	public interface IDraw
	{
		bool	IsOn			{ get; set; }

		void	Terminate();

		void	Draw();

		bool	IsActive();
		void	SetActive(bool isActive);
	}
}

namespace ClientLogic.NAction
{
	public enum DirectionElement
	{
		/// <summary>
		/// None is 0, so a default DirectionElement means no direction.
		/// </summary>
		None,
		Left,
		Right,
		Up,
		Down,
	}
}
