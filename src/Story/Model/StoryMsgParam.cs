/*
 * Describes a story dialog entry by hero ID, direction and language ID; a default struct has
 * direction Invalid.
 */
namespace Zenlavio.Story.Model
{
    public enum EStoryDirection
    {
        Invalid = 0,
        Left,
        Right,
    }

    public struct StoryDialog
    {
        public uint uiHeroID;
        public EStoryDirection eDirection;
        public uint uiLanguageID;
    }
}
