/*
 * Pins down the script rules by worked example: how KeyParser splits key text into text, command
 * and bypass tokens, how Helper keeps variables as type,value records and compares them, and how
 * SmartKey holds variables and steps through its actions.
 */
using System.Collections;
using System.Collections.Generic;
using Fenvato.SpeedList;
using Xunit;

public class KeyParserTests
{
    [Fact]
    public void ParseSplitsTextCommandsAndBypasses()
    {
        List<string> links;
        List<string> tokens = new KeyParser().Parse("ab \r\n<go<x>> [<?prompt name>]cd", out links);
        // The line break after "ab " is dropped, the nested <x> stays inside its command, and the
        // space between two tokens becomes a text token of its own.
        Assert.Equal(new[] { "ab ", "<go<x>>", " ", "[<?prompt name>]", "cd" }, tokens);
        Assert.Empty(links);
    }

    [Fact]
    public void ParseSkipsACharacterThatStartsNoTokenAndReadsALoneOpeningBracket()
    {
        List<string> links;
        // The ~ after <c> and the . after [d] are dropped, while the space before e stays in the
        // text token.
        Assert.Equal(new[] { "ab", "<c>", "[d]", " e" }, new KeyParser().Parse("ab<c>~[d]. e", out links));
        Assert.Equal(new[] { "ab", "<" }, new KeyParser().Parse("ab<", out links));
    }

    [Fact]
    public void GetCommandTokenReadsANestedCommandWhole()
    {
        int position = 2;
        Assert.Equal("<a<b>c>", KeyParser.GetCommandToken("x <a<b>c>d", ref position));
        // The token spans indexes 2 to 8, so position ends at 9, on the d just past it.
        Assert.Equal(9, position);
        position = 0;
        // An unbalanced command runs to the end of the input instead of failing.
        Assert.Equal("<a<b>", KeyParser.GetCommandToken("<a<b>", ref position));
    }
}

public class HelperTests
{
    private Hashtable vars = new Hashtable();

    [Fact]
    public void AddVarTypesAPlainValueAndKeepsOneWithAComma()
    {
        Assert.True(Helper.AddVar("n", "5", ref vars));
        Assert.True(Helper.AddVar("s", "abc", ref vars));
        Assert.True(Helper.AddVar("p", "1,5", ref vars));
        Assert.False(Helper.AddVar("n", "6", ref vars));
        Assert.Equal("number,5", vars["n"]);
        Assert.Equal("string,abc", vars["s"]);
        // A value holding a comma is stored as given, with no type added.
        Assert.Equal("1,5", vars["p"]);
    }

    [Fact]
    public void UpdateVarValueKeepsTheType()
    {
        vars["n"] = "number,5";
        vars["raw"] = "7";
        Helper.UpdateVarValue("n", "abc", ref vars);
        Helper.UpdateVarValue("raw", "x", ref vars);
        Helper.UpdateVarValue("new", "y", ref vars);
        Assert.Equal("number,abc", vars["n"]);
        // A record without a comma takes its type from its old value, 7 giving number, and an
        // unknown name is added as a string.
        Assert.Equal("number,x", vars["raw"]);
        Assert.Equal("string,y", vars["new"]);
    }

    [Fact]
    public void ExtractVarValueResolvesReferencesAndFallsBackToTheName()
    {
        vars["a"] = "string,x";
        vars["v"] = "string,a@b";
        // The value a@b splits at @; a resolves to x and b, which is no variable, stays as
        // written, giving xb.
        Assert.Equal("xb", Helper.ExtractVarValue("v", ref vars));
        Assert.Equal("x", Helper.ExtractVarValue("a", ref vars));
        Assert.Equal("unknown", Helper.ExtractVarValue("unknown", ref vars));
        vars["self"] = "string,self@b";
        vars["c"] = "string,d@1";
        vars["d"] = "string,c@2";
        Assert.Equal("selfb", Helper.ExtractVarValue("self", ref vars));
        // c expands to d@1, d expands to c@2, and c, already being expanded, stays literal: c + 2
        // + 1 gives c21.
        Assert.Equal("c21", Helper.ExtractVarValue("c", ref vars));
        // Reading leaves a typed record as it was.
        Assert.Equal("string,self@b", vars["self"]);
    }

    [Fact]
    public void ARecordWithoutACommaKeepsItsValueWhenReadTwice()
    {
        vars["r"] = "42";
        Assert.Equal("42", Helper.ExtractVarValue("r", ref vars));
        Assert.Equal("42", Helper.ExtractVarValue("r", ref vars));
        // Reading a record without a comma rewrites it in typed form.
        Assert.Equal("number,42", vars["r"]);
    }

    [Fact]
    public void ExtractTypeAndExtractVarNameReadTheRecord()
    {
        Assert.Equal("number", Helper.ExtractType("number,5"));
        // With three parts the middle one is the type; an unknown type, an empty first part or no
        // comma all give string.
        Assert.Equal("number", Helper.ExtractType("x,number,5"));
        Assert.Equal("string", Helper.ExtractType("x,other,5"));
        Assert.Equal("string", Helper.ExtractType(",5"));
        Assert.Equal("string", Helper.ExtractType("5"));
        Assert.Equal("name", Helper.ExtractVarName("name,value"));
        Assert.Equal("name", Helper.ExtractVarName("name"));
        Assert.Equal("number", Helper.FindType("2.5"));
        Assert.Equal("string", Helper.FindType("2x"));
    }

    [Fact]
    public void CanBeComparedNeedsOneTypeAndLimitsStrings()
    {
        Assert.True(Helper.CanBeCompared("string", "string", "="));
        Assert.True(Helper.CanBeCompared("string", "string", "!="));
        Assert.False(Helper.CanBeCompared("string", "string", ">"));
        Assert.True(Helper.CanBeCompared("number", "number", "<"));
        // Mixed types cannot be compared even with =.
        Assert.False(Helper.CanBeCompared("number", "string", "="));
    }

    [Fact]
    public void CompareAppliesEachOperator()
    {
        Assert.True(Helper.Compare("a", "a", "="));
        // = compares the text, so 1.0 and 1 differ though they are equal numbers.
        Assert.False(Helper.Compare("1.0", "1", "="));
        Assert.True(Helper.Compare("a", "b", "!="));
        Assert.False(Helper.Compare("a", "a", "!="));
        Assert.True(Helper.Compare("10", "9", ">"));
        // > and < compare as numbers; as text, "10" would sort before "9".
        Assert.False(Helper.Compare("9", "10", ">"));
        Assert.True(Helper.Compare("9", "10", "<"));
        Assert.False(Helper.Compare("10", "9", "<"));
        // An operator it does not know gives false.
        Assert.False(Helper.Compare("a", "a", "=="));
        // > parses both sides as numbers and throws on text.
        Assert.Throws<System.FormatException>(() => Helper.Compare("a", "1", ">"));
    }
}

public class SmartKeyTests
{
    [Fact]
    public void VariablesAreAddedOnceAndOnlyUpdatedWhenPresent()
    {
        SmartKey key = new SmartKey();
        Assert.True(key.AddVar("v", "1"));
        Assert.False(key.AddVar("v", "2"));
        Assert.Equal("1", key.GetVar("v"));
        Assert.True(key.UpdateVar("v", "3"));
        Assert.Equal("3", key.GetVar("v"));
        Assert.False(key.UpdateVar("w", "4"));
        // UpdateVar does not add a missing variable, and GetVar gives an empty string for it.
        Assert.Equal(string.Empty, key.GetVar("w"));
    }

    [Fact]
    public void ActionsAreSteppedInOrder()
    {
        SmartKey key = new SmartKey();
        Assert.Null(key.GetNextAction());
        Assert.Null(key.GetFirstAction());
        Assert.Null(key.GetLastAction());
        Action[] actions = { new Action(), new Action(), new Action() };
        foreach (Action action in actions)
        {
            key.AddAction(action);
        }
        Assert.Same(actions[0], key.GetNextAction());
        Assert.Same(actions[1], key.GetNextAction());
        // GetPreviousAction first gives the action GetNextAction gave last, then steps back;
        // before the first one it gives null.
        Assert.Same(actions[1], key.GetPreviousAction());
        Assert.Same(actions[0], key.GetPreviousAction());
        Assert.Null(key.GetPreviousAction());
        Assert.Same(actions[0], key.GetFirstAction());
        Assert.Same(actions[1], key.GetNextAction());
        Assert.Same(actions[2], key.GetLastAction());
        // After GetLastAction, GetNextAction still gives the last action, and only after that do
        // both directions give null.
        Assert.Same(actions[2], key.GetNextAction());
        Assert.Null(key.GetNextAction());
        Assert.Null(key.GetPreviousAction());
    }
}
