namespace NGameProcess.NField.NFunction.NMultiBossGauge
{
    using System.Collections.Generic;

    /// <summary>
    /// Draws the shared health of several bosses on one gauge (Field.MultiBossGauge, from the
    /// bosses' own health, and Field.SumHPGauge, from the sums the server sends). The gauge is made
    /// of layers whose maxHP add up to the total: the first layer holds the last part of the
    /// health, so it shows first and empties first.
    /// </summary>
    public static class MultiBossGauge
    {
        public static void OnHPAnim()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field)
                return;

            NGameObject.NObject.NField.NControl.MultiBossGauge multi = field.MultiBossGauge;
            if (null != multi && null != multi.Control)
            {
                ulong total = 0;
                foreach (NGameObject.NObject.NField.Agent boss in multi.PacketData.BossTree.Values)
                {
                    if (null == boss || null == boss.LogicAgent || boss.ActionNew.IsDead)
                        continue;
                    total += (ulong)System.Math.Max(0L, boss.LogicAgent.Property.Actor.Health64);
                }

                List<KeyValuePair<ulong, string>> layers = new List<KeyValuePair<ulong, string>>();
                foreach (var hpData in multi.PacketData.HPDataList)
                    layers.Add(new KeyValuePair<ulong, string>(hpData.maxHP, hpData.hpIconName));
                Draw(multi.Control, total, layers);
            }

            NGameObject.NObject.NField.NControl.SumHPGauge sum = field.SumHPGauge;
            if (null != sum && null != sum.Control)
            {
                ulong total = 0;
                foreach (long health in sum.PacketData.BossTree.Values)
                    total += (ulong)System.Math.Max(0L, health);

                List<KeyValuePair<ulong, string>> layers = new List<KeyValuePair<ulong, string>>();
                foreach (var hpData in sum.PacketData.HPDataList)
                    layers.Add(new KeyValuePair<ulong, string>(hpData.maxHP, hpData.hpIconName));
                Draw(sum.Control, total, layers);
            }
        }

        /// <summary>
        /// The layer whose share the health reaches is drawn over the one beneath it.
        /// </summary>
        private static void Draw(NGameObject.NControl.MultiBossGauge control, ulong total, List<KeyValuePair<ulong, string>> layers)
        {
            if (0 == layers.Count)
                return;

            ulong below = 0;
            foreach (KeyValuePair<ulong, string> layer in layers)
                below += layer.Key;

            for (int i = 0; i < layers.Count; ++i)
            {
                below -= layers[i].Key;
                if (total <= below && i < layers.Count - 1)
                    continue;

                ulong inLayer = (total > below) ? total - below : 0;
                float value = (0 == layers[i].Key) ? 0.0f : System.Math.Min(1.0f, (float)inLayer / (float)layers[i].Key);
                control.SliderForeground.SetSprite(layers[i].Value);
                bool under = i < layers.Count - 1;
                control.SliderBackground.gameObject.SetActive(under);
                if (under)
                    control.SliderBackground.SetSprite(layers[i + 1].Value);
                control.Slider.SetAnimValue(value, 0.5f);
                return;
            }
        }

        /// <summary>
        /// A boss of the gauge died: its health no longer counts.
        /// </summary>
        public static void OnDeadHPAnim(NGameObject.NObject.NField.Agent agent)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.MultiBossGauge || false == field.MultiBossGauge.PacketData.BossTree.ContainsValue(agent))
                return;

            OnHPAnim();
        }

        /// <summary>
        /// A boss of the gauge left the view: the gauge keeps the others.
        /// </summary>
        public static void OnLeave(NGameObject.NObject.NField.Agent agent)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.MultiBossGauge || null == agent || null == agent.LogicAgent)
                return;

            if (field.MultiBossGauge.PacketData.BossTree.Remove(agent.LogicAgent.Handle))
                OnHPAnim();
        }
    }
}
