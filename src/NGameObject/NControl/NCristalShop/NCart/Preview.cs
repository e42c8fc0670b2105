/*
 * Gathers the cart preview's drawers and drives them together. SetAttachPoint must run before
 * Draw, because it hands the character, pet and vehicle their attach sprites and Draw uses
 * Character.AttachPoint. Draw runs the character first, since the name tag, vehicle, character
 * effect and damage skin all take Character.Creature. Unlike the other drawers, WeatherEffect is
 * not created here and must be assigned as a component. Close resets or releases each drawer, and
 * Update ticks only the character effect and the damage skin.
 */
using System.Collections.Generic;

using UnityEngine;

using NGameObject.NControl.NCristalShop.NCart.NPreviewDraw;


namespace NGameObject.NControl.NCristalShop.NCart
{
	public class Preview : MonoBehaviour 
	{
		public UISprite backgroundSprite;
		
		public UISprite PCAttachPoint;
		public UISprite PetAttachPoint;
		public UISprite VehicleAttachPoint;

		public Character Character = new Character();
		public NGameObject.NControl.NCristalShop.NCart.NPreviewDraw.NameTag NameTag = new NameTag();
		public NGameObject.NControl.NCristalShop.NCart.NPreviewDraw.Pet Pet = new Pet();
		public NGameObject.NControl.NCristalShop.NCart.NPreviewDraw.Vehicle Vehicle = new Vehicle();
		public NGameObject.NControl.NCristalShop.NCart.NPreviewDraw.WeatherEffect WeatherEffect;
		public NGameObject.NControl.NCristalShop.NCart.NPreviewDraw.ChatBalloon ChatBalloon = new ChatBalloon();
		public NGameObject.NControl.NCristalShop.NCart.NPreviewDraw.CharacterEffect CharacterEffect = new CharacterEffect();
		public NGameObject.NControl.NCristalShop.NCart.NPreviewDraw.DamageSkin DamageSkin = new DamageSkin();

		private Vector3 defaultPCAttachPotintPosition;

		public void Close()
		{
			Character.Init();
			NameTag.Init();
			Pet.Init();
			Vehicle.Init();
			WeatherEffect.Close();
			ChatBalloon.Remove();
			CharacterEffect.Release();
			DamageSkin.Release();
		}

		public void SetAttachPoint()
		{
			Character.AttachPoint = PCAttachPoint;
			Pet.AttachPoint = PetAttachPoint;
			Vehicle.AttachPoint = VehicleAttachPoint;
			// Keeps a copy of the PC attach point's local position as it is when SetAttachPoint
			// runs.
			defaultPCAttachPotintPosition = new Vector3(PCAttachPoint.transform.localPosition.x, PCAttachPoint.transform.localPosition.y, PCAttachPoint.transform.localPosition.z);
		}

		public void Draw()
		{
			Character.DrawDummyPC();
			NameTag.DrawNameTags(Character.Creature.GameObject, Character.AttachPoint);
            Pet.DrawDummyPet();
			Vehicle.DrawDummyVehicle(Character.Creature);
            WeatherEffect.DrawDummyWeatherEffect();
            CharacterEffect.DrawDummyEffect(Character.Creature);
            DamageSkin.Draw(Character.Creature);
		}

		void Update()
		{
			if (null != CharacterEffect)
			{
				CharacterEffect.Update();
			}

			if (null != DamageSkin)
			{
				DamageSkin.Update();
			}
		}
	}
}
