/*
 * Contract for types that both load and save their state as an XElement, as AchievementData and
 * LevelData do through XDocumentIO.
 */
public interface IXDocArchivable : IXDocReadable, IXDocWritable
{
}
