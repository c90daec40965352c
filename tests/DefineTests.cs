/*
 * Writes header text to test.h under the data path, parses it with marcoParser.initMarco, and
 * reads the results back as integer constants, constant strings or expanded macro lines.
 */
using System.IO;
using Xunit;

public class DefineTests : GameTest
{
    void Parse(string text)
    {
        string path = Path.Combine(dataPath, "test.h");
        File.WriteAllText(path, text);
        marcoParser.initMarco(path);
    }

    [Fact]
    public void ConstantsHexAndExpressionsOverConstants()
    {
        // DT_A is defined as 12 and later as 99, and the test expects 12, so the first definition
        // is kept; DT_NEG reads 10--5 as 10-(-5)=15, and DT_DIV shows integer division, 7/2=3.
        Parse("#define DT_A\t12 // a comment\n#define DT_HEX\t0x1F\n#define DT_SUM\t(DT_A+3)*2\n#define DT_NEG\t10--5\n#define DT_DIV\t7/2\n#define DT_A\t99\n#define DT_GROUP\t(2)*(3+4)\n");

        Assert.Equal(12, constValue.GetIntValue("DT_A"));
        Assert.Equal(31, constValue.GetIntValue("DT_HEX"));
        Assert.Equal(30, constValue.GetIntValue("DT_SUM"));
        Assert.Equal(15, constValue.GetIntValue("DT_NEG"));
        Assert.Equal(3, constValue.GetIntValue("DT_DIV"));
        Assert.Equal(14, constValue.GetIntValue("DT_GROUP"));
    }

    [Fact]
    public void AnExpressionThatCannotBeEvaluatedGivesZero()
    {
        // An unknown name makes DT_BAD 0 without stopping the parse, since DT_AFTER on a later
        // line is still 4.
        Parse("#define DT_BAD\tDT_UNKNOWN+1\n#define DT_HEXSUM\t0x10+1\n#define DT_AFTER\t4\n");

        Assert.Equal(0, constValue.GetIntValue("DT_BAD"));
        Assert.Equal(4, constValue.GetIntValue("DT_AFTER"));
        Assert.Equal(0, constValue.GetIntValue("(1+2"));
    }

    [Fact]
    public void AMacroIsExpandedWithItsArguments()
    {
        // A trailing backslash continues a definition, and each continued line becomes one
        // expanded line; calling DT_TWO with one argument for its two placeholders gives null.
        Parse("#define DT_ONE(%A)\tbg.Show(%A,1)\n#define DT_TWO(%A,%BB)\t\\\n\tbg.SetTexture(%A,%BB)\t\\\n\tbg.FadeIn(%A,0,30)\n");

        Assert.Equal(new[] { "bg.Show(2,1)" }, marcoParser.getExtendedMarco(new commandSet("DT_ONE", "", "", "2")));
        Assert.Equal(new[] { "bg.SetTexture(0,bg01)", "bg.FadeIn(0,0,30)" },
            marcoParser.getExtendedMarco(new commandSet("DT_TWO", "", "", "0", "bg01")));
        Assert.Null(marcoParser.getExtendedMarco(new commandSet("DT_TWO", "", "", "0")));
    }

    [Fact]
    public void TheHeaderTellsAMacroFromAConstantAndABareDefineEndsAtItsLine()
    {
        // DT_CALL has parentheses only in its value, so it stays a constant string, and the bare
        // DT_FLAG does not take in the DT_B line after it.
        Parse("#define DT_ADD(%A)\t%A+1\n#define DT_CALL\tfoo(1)\n#define DT_FLAG\n#define DT_B\t5\n#define DT_LAST");

        Assert.Equal(new[] { "2+1" }, marcoParser.getExtendedMarco(new commandSet("DT_ADD", "", "", "2")));
        Assert.Equal("foo(1)", constValue.GetMarcoString("DT_CALL"));
        Assert.Equal(5, constValue.GetIntValue("DT_B"));
    }
}
