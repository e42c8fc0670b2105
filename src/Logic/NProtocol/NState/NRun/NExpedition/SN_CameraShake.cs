namespace Logic.NProtocol.NState.NRun.NExpedition
{
	/// <summary>
	/// A camera shake notice with no ack. All six values must be read in this order before the
	/// event fires.
	/// </summary>
	class SN_CameraShake : IPacket
	{
		public SN_CameraShake()
		{
		}

		public uint Code
		{
			get
			{
				// C <- S
				// 원정대 카메라 흔들기
				return NCode.Game.Expedition.SN_CameraShake;
			}
		}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read = true;
			// 화면 흔들림 여부
			bool shakeShow;
			read = reader.Read(out shakeShow);
			// 화면 흔들림 데미지
			int shakeDamage;
			read = reader.Read(out shakeDamage);
			// 화면 흔들림 높이
			int shakeHeight;
			read = reader.Read(out shakeHeight);
			// 화면 흔들림 시간
			int shakeDuration;
			read = reader.Read(out shakeDuration);
			// 화면 흔들림 가속도
			int shakeAcceleration;
			read = reader.Read(out shakeAcceleration);
			// 화면 흔들림 Speed
			int shakeSpeed;
			read = reader.Read(out shakeSpeed); Swift.Infra.Trace.Assert(read == true);
			// 원정대 카메라 흔들기 보이기
			Logic.NEvent.Static.GameExpedition.OnCameraShake(shakeShow, shakeDamage, shakeHeight, shakeDuration, shakeAcceleration, shakeSpeed);
		}
	}
}
