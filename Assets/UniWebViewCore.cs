using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Defines the inset of margins for WebView.
/// </summary>
[Serializable]
public class UniWebViewEdgeInsets {

	/// <summary>
	/// Inset value for top edge.
	/// </summary>
	public int top;

	/// <summary>
	/// Inset value for left edge.
	/// </summary>
	public int left;

	/// <summary>
	/// Inset value for bottom edge.
	/// </summary>
	public int bottom;

	/// <summary>
	/// Inset value for right edge.
	/// </summary>
	public int right;

	/// <summary>
	/// Create the <code>UniWebViewEdgeInsets</code> object.
	/// </summary>
	/// <param name="aTop">Top inset value.</param>
	/// <param name="aLeft">Left inset value.</param>
	/// <param name="aBottom">Bottom inset value.</param>
	/// <param name="aRight">Right inset value.</param>
	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}

	/// <summary>
	/// Gets the hash code.
	/// </summary>
	/// <returns>The hash code.</returns>
	public override int GetHashCode ()
	{
		// Equal insets always give equal hashes, but different ones may share one. For example,
		// (1,2,3,4) and (4,3,2,1) both hash to the sum 10.
		return (top + left + bottom + right).GetHashCode();
	}

	/// <summary>
	/// Determines whether the specified <see cref="UniWebViewEdgeInsets"/> is
	/// equal to the current <see cref="UniWebViewEdgeInsets"/>.
	/// </summary>
	/// <param name="obj">The object to compare with the current object.</param>
	public override bool Equals (object obj)
	{
		// Requires an exact runtime type match, so a subclass instance never equals a base
		// instance even with the same four values.
		if (obj == null || GetType() != obj.GetType()) {
			return false;
		}
		
		UniWebViewEdgeInsets i = (UniWebViewEdgeInsets)obj;
		return (top == i.top) &&
			(left == i.left) &&
				(bottom == i.bottom) &&
				(right == i.right);
	}

	/// <summary>
	/// Determines whether two specified instances of
	/// <see cref="UniWebViewEdgeInsets"/> are equal.
	/// </summary>
	/// <param name="inset1">The first <see cref="UniWebViewEdgeInsets"/> to compare.</param>
	/// <param name="inset2">The second <see cref="UniWebViewEdgeInsets"/> to compare.</param>
	public static bool operator == (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		return inset1.Equals(inset2);
	}

	/// <summary>
	/// Determines whether two specified instances of
	/// <see cref="UniWebViewEdgeInsets"/> are not equal.
	/// </summary>
	/// <param name="inset1">The first <see cref="UniWebViewEdgeInsets"/> to compare.</param>
	/// <param name="inset2">The second <see cref="UniWebViewEdgeInsets"/> to compare.</param>
	public static bool operator != (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		return !inset1.Equals(inset2);
	}
}

/// <summary>
/// Defines the message from JavaScript or native device.
/// </summary>
public struct UniWebViewMessage {

	/// <summary>
	/// Initialize the <code>UniWebViewMessage</code> with specified raw String.
	/// </summary>
	/// <param name="rawMessage">Raw String of the message.</param>
	public UniWebViewMessage(string rawMessage) {
		Debug.Log("UniWebViewMessage => " + rawMessage);

		// Only the first '?' separates path from query; text after a second '?' is dropped. With
		// no '?', args stays empty. For example, "close?x=1&y=a%20b" gives path "close" and args x
		// = "1", y = "a b".
		var splitedMessage = rawMessage.Split("?"[0]);

		path = splitedMessage[0];
		args = new Dictionary<string, string>();

		if (splitedMessage.Length > 1) {
			// Pairs without '=' are skipped, and a repeated key keeps its last value. Only the
			// value is URL-unescaped, not the key. A value holding '=' keeps only the text before
			// it: "a=b=c" gives a = "b".
			var argPairs = splitedMessage[1].Split("&"[0]);
			foreach (var argPair in argPairs) {
				var argPairArray = argPair.Split("="[0]);
				if (argPairArray.Length > 1) {
					args[argPairArray[0]] = WWW.UnEscapeURL(argPairArray[1]);
				}
			}
		}
	}

	/// <summary>
	/// Gets the path of the message.
	/// </summary>
	/// <value>The path of the message.</value>
	public string path { get; private set; }

	/// <summary>
	/// Gets the args of the message.
	/// </summary>
	/// <value>The arguments of the message.</value>
	public Dictionary<string, string> args { get; private set; }
}
