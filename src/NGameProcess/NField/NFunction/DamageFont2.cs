namespace NGameProcess.NField.NFunction
{
	using System.Collections.Generic;
	using UnityEngine;
	using DamageRect = NGameObject.NObject.NField.NDamageFont2.Damage.Rect;

	/// <summary>
	/// Damage numbers drawn with a damage skin: each number becomes a list of glyph rects handed to
	/// the font component of its skin, seat, layer and render queue. A number stamped with a later
	/// server tick waits in a queue until Update reaches that tick.
	/// </summary>
	public static class DamageFont2
	{
		private class Pending
		{
			public byte type;
			public ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight skin;
			public NDamage.NXml.Animation animation;
			public bool isCritical;
			public int damage;
			public Logic.NFeature.IAgent defender;
			public GameObject target;
			public Vector3 offset;
			public ulong tick;
			public float scale;
			public bool isSeatedUser;
			public int layer;
			public UIWidget renderQueueTarget;
			public int renderQueueOffset;
		}

		private static readonly List<Pending> pendingList = new List<Pending>();

		// The skin's animations: digits are the frames 0 to 9, the critical mark is frame 10.
		private const string NormalAnim = "normal";
		private const string CriticalAnim = "critical";
		private const int CriticalMarkFrame = 10;

		public static void Display(byte type, ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight skin, NDamage.NXml.Animation animation,
			bool isCritical, int damage, Logic.NFeature.IAgent defender, Logic.NFeature.IAgent attacker, GameObject target, Vector3 offset,
			ulong tick, float scale, bool isSeatedUser, int layer = 0, UIWidget renderQueueTarget = null, int renderQueueOffset = 0)
		{
			Pending pending = new Pending();
			pending.type = type;
			pending.skin = skin;
			pending.animation = animation;
			pending.isCritical = isCritical;
			pending.damage = damage;
			pending.defender = defender;
			pending.target = target;
			pending.offset = offset;
			pending.tick = tick;
			pending.scale = scale;
			pending.isSeatedUser = isSeatedUser;
			pending.layer = layer;
			pending.renderQueueTarget = renderQueueTarget;
			pending.renderQueueOffset = renderQueueOffset;

			if (Logic.Static.Entity.ServerTick < tick)
			{
				pendingList.Add(pending);
				return;
			}
			Show(pending);
		}

		/// <summary>
		/// Shows the queued numbers whose tick has come; a number whose object is gone is dropped.
		/// </summary>
		public static void Update()
		{
			if (0 == pendingList.Count)
				return;

			ulong now = Logic.Static.Entity.ServerTick;
			for (int i = 0; i < pendingList.Count; )
			{
				Pending pending = pendingList[i];
				if (now < pending.tick)
				{
					++i;
					continue;
				}
				pendingList.RemoveAt(i);
				Show(pending);
			}
		}

		private static void Show(Pending pending)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.DamageFont2 || null == pending.animation)
				return;

			GameObject target = pending.target;
			if (null == target && null != pending.defender)
			{
				NGameObject.NObject.NField.Agent agent = pending.defender.Pair as NGameObject.NObject.NField.Agent;
				if (null != agent)
					target = agent.gameObject;
			}
			if (null == target)
				return;

			NGameObject.NObject.NField.NDamageFont2.FontObjectComponent font = field.DamageFont2.Pool.Capture(
				pending.skin, pending.isSeatedUser, pending.layer, pending.renderQueueTarget, pending.renderQueueOffset);
			if (null == font)
				return;

			string animName = (Logic.NFeature.NResult.AttackDamage.Critical == pending.type) ? CriticalAnim : NormalAnim;
			List<DamageRect> rectList = NBase.NObject.SimplePool<List<DamageRect>>.Capture();
			rectList.Clear();
			if (pending.isCritical)
			{
				DamageRect mark = NBase.NObject.SimplePool<DamageRect>.Capture();
				mark.Init(CriticalAnim, CriticalMarkFrame, true);
				rectList.Add(mark);
			}
			string digits = System.Math.Abs((long)pending.damage).ToString();
			for (int i = 0; i < digits.Length; ++i)
			{
				DamageRect rect = NBase.NObject.SimplePool<DamageRect>.Capture();
				rect.Init(animName, digits[i] - '0', false);
				rectList.Add(rect);
			}

			font.Add(rectList, target.transform.position, pending.offset, pending.animation, field.DamageFont2.FontLayer.Current, pending.scale);
		}
	}
}
