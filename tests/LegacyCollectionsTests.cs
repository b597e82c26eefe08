/*
 * Exercises the legacy collection types directly, with no engine state, which is why the class
 * does not derive from GameTest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LegacySystem.Collections.Specialized;
using Xunit;
using LegacyArrayList = LegacySystem.Collections.ArrayList;
using LegacyHashtable = LegacySystem.Collections.Hashtable;

// The legacy collections through their public members.
public class LegacyCollectionsTests
{
	[Fact]
	public void TheHashtableGivesNullForAMissingKeyAndEnumeratesEntries()
	{
		LegacyHashtable table = new LegacyHashtable();
		table["a"] = 1;
		table.Add("b", 2);
		Assert.Null(table["missing"]);
		// The IDictionary indexer must also give null for a missing key, not throw.
		Assert.Null(((IDictionary)table)["missing"]);
		Assert.True(table.Contains("a"));
		List<string> seen = new List<string>();
		foreach (DictionaryEntry entry in table) seen.Add(entry.Key + "=" + entry.Value);
		Assert.Equal(new List<string> { "a=1", "b=2" }, seen);
		// Changing the source after Clone must leave the copy's value at 1.
		LegacyHashtable copy = (LegacyHashtable)table.Clone();
		table["a"] = 5;
		Assert.Equal(1, copy["a"]);
	}

	[Fact]
	public void TheArrayListGivesATypedArray()
	{
		LegacyArrayList list = new LegacyArrayList(new int[] { 3, 4 });
		list.Add(5);
		int[] typed = (int[])list.ToArray(typeof(int));
		Assert.Equal(new int[] { 3, 4, 5 }, typed);
		// The stored values are boxed ints, so a string array cannot take them.
		Assert.Throws<InvalidCastException>(() => list.ToArray(typeof(string)));
	}

	[Fact]
	public void Comparer2ComparesThroughItsDelegateAndRefusesNone()
	{
		// Orders by the difference in length: "a" (1) before "bb" (2) before "ccc" (3).
		Comparer2<string> byLength = new Comparer2<string>((a, b) => a.Length - b.Length);
		List<string> words = new List<string> { "ccc", "a", "bb" };
		words.Sort(byLength);
		Assert.Equal(new List<string> { "a", "bb", "ccc" }, words);
		Assert.Throws<ArgumentNullException>(() => new Comparer2<string>(null));
	}

	[Fact]
	public void DictionaryEnumeratorWalksAGenericDictionary()
	{
		Dictionary<string, int> source = new Dictionary<string, int> { { "x", 1 }, { "y", 2 } };
		DictionaryEnumerator<string, int> walk = new DictionaryEnumerator<string, int>(source);
		Assert.True(walk.MoveNext());
		Assert.Equal("x", walk.Key);
		Assert.Equal(new DictionaryEntry("x", 1), walk.Current);
		Assert.True(walk.MoveNext());
		Assert.Equal(2, walk.Value);
		Assert.False(walk.MoveNext());
		// Reset starts the walk over, so the next MoveNext lands on "x" again.
		walk.Reset();
		Assert.True(walk.MoveNext());
		Assert.Equal("x", walk.Entry.Key);
	}

	[Fact]
	public void OrderedDictionaryKeepsInsertionOrderAndIndexAccess()
	{
		LegacySystem.Collections.Specialized.OrderedDictionary<int, string> ordered = new LegacySystem.Collections.Specialized.OrderedDictionary<int, string>();
		ordered.Add(3, "three");
		ordered.Add(0, "zero");
		ordered.Add(1, "one");
		// With int keys the indexer goes by position: ordered[0] is "three", the first entry
		// inserted, not the value under key 0.
		Assert.Equal("three", ordered[0]);
		Assert.Equal("one", ordered[ordered.Count - 1]);
		// Remove goes by key. After key 0 is removed the entries are 3 and 1, so position 1 holds
		// "one".
		Assert.True(ordered.Remove(0));
		Assert.False(ordered.Remove(7));
		Assert.Equal("one", ordered[1]);
		ordered.RemoveAt(0);
		Assert.Equal(1, ordered.Count);
		Assert.Equal("one", ordered[0]);
		// Key 1 is still present, so adding it again is refused.
		Assert.Throws<ArgumentException>(() => ordered.Add(1, "again"));
	}
}
