/*
 * Theme-dungeon kinds used by chat: NetPyramid is 0 and QuestDungeon is 1.
 */
namespace NGameObject.NControl.NChat {
public enum ThemaDungeonType
{
    NetPyramid,
    QuestDungeon,
}
}
