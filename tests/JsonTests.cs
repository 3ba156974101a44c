/*
 * Parses a JSON object holding a number, a mixed array and an escaped Korean string, checks the
 * typed reads, then checks that writing out and parsing again gives the same text.
 */
using SimpleJSON;
using Xunit;

public class JsonTests
{
	[Fact]
	public void TextParsedIntoJSONClassIsWrittenBack()
	{
		JSONNode node = JSON.Parse("{\"step\": 3, \"done\": [true, \"x\"], \"msg\": {\"ko\": \"안녕 \\\"q\\\"\\n\"}}");
		Assert.IsType<JSONClass>(node);
		Assert.Equal(3, node["step"].AsInt);
		Assert.True(node["done"][0].AsBool);
		Assert.Equal("안녕 \"q\"\n", (string)node["msg"]["ko"]);

		JSONNode again = JSON.Parse(node.ToString());
		Assert.Equal(node.ToString(), again.ToString());
		Assert.Equal("x", again["done"][1].Value);
	}
}
