namespace InteropDependencies.QuickProperties
{
    /// <summary>
    /// An object of a group whose property a quick property edits; quick properties that are linked
    /// edit the properties of several such objects together.
    /// </summary>
    public class QuickPropertyLinkedObject
    {
        public ObjectId Id { get; set; }
    }
}
