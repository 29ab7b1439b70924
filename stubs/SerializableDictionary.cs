// Stand-in for the bought serializable dictionary asset: a Dictionary that the editor (here the start program) fills.
[System.Serializable]
public class SerializableDictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
{
}
