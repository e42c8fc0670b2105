namespace NGameProcess.NField.NFunction.NResource.NHud
{
    using System.Collections.Generic;
    using NGameObject.NObject.NField;

    /// <summary>
    /// The name tags above agents' heads, one per category (name, sub name, medal, title, guild).
    /// Every tag made here is kept until it is destroyed or the world closes.
    /// </summary>
    public static class Resource
    {
        private static List<NGameObject.NObject.NField.NHud.NameTag> loadedList = new List<NGameObject.NObject.NField.NHud.NameTag>();

        /// <summary>
        /// Puts the tag of the category with the text above the agent at the offset, replacing the
        /// one there; a guild tag also carries the guild's mark.
        /// </summary>
        public static void Load(ClientLogic.Table.NFlyweight.NNameTag.NameTag.Flyweight flyweight, string text, Agent agent, int category, float offset, int guildMark, bool isActive = true)
        {
            if (null == flyweight || null == agent)
                return;

            Destroy(agent, category);

            NGameObject.NObject.NField.NHud.NameTag.GuildMarkInfo markInfo = new NGameObject.NObject.NField.NHud.NameTag.GuildMarkInfo();
            markInfo.agent = agent;
            markInfo.guildMarkFlyweight = (NameTagCategory.Guild == category) ? ClientLogic.Table.NFlyweight.NGuild.Mark.Static.Instance.BinaryContainer.SearchIndex((ushort)guildMark) : null;

            NGameObject.NObject.NField.NHud.NameTag nameTag = new NGameObject.NObject.NField.NHud.NameTag();
            nameTag.Agent = agent;
            nameTag.Initialize(flyweight.AssetFlyweight, agent.gameObject, text, agent.gameObject.layer, flyweight, offset, markInfo);
            nameTag.goRoot.SetActive(isActive);

            agent.NameTags[category] = nameTag;
            loadedList.Add(nameTag);
        }

        public static void Destroy(Agent agent, int category)
        {
            NGameObject.NObject.NField.NHud.NameTag nameTag = agent.NameTags[category];
            if (null == nameTag)
                return;

            nameTag.Terminate();
            agent.NameTags[category] = null;
            loadedList.Remove(nameTag);
        }

        /// <summary>
        /// The world closes: every tag still standing is released.
        /// </summary>
        public static void Clear()
        {
            foreach (NGameObject.NObject.NField.NHud.NameTag nameTag in loadedList)
                nameTag.Terminate();
            loadedList.Clear();
        }
    }
}
