using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places a widget from a small arithmetic expression over the screen size in UI units, e.g.
/// "w-197" or "(w-40)/2": numbers, w (width), h (height), + - * / and brackets. buildStack turns the
/// expression into postfix order once; CalcValues evaluates it and sets the local x position.
/// </summary>
public class UICalcExpression : MonoBehaviour {

	public string positionXExpression;

	private List<string> stack;

	void Update() {
		// Keeps the widget placed when the expression is rebuilt or the screen size changes.
		if (stack != null) {
			CalcValues();
		}
	}

	public void buildStack() {
		stack = null;
		if (string.IsNullOrEmpty(positionXExpression)) {
			return;
		}
		List<string> output = new List<string>();
		Stack<char> ops = new Stack<char>();
		string e = positionXExpression.Replace(" ", "");
		bool expectOperand = true;
		for (int i = 0; i < e.Length; i++) {
			char c = e[i];
			if (char.IsDigit(c) || c == '.' || (c == '-' && expectOperand)) {
				int start = i++;
				while (i < e.Length && (char.IsDigit(e[i]) || e[i] == '.')) i++;
				string num = e.Substring(start, i - start);
				i--;
				if (num == "-") {
					// A sign in front of a name or bracket: multiply by -1.
					output.Add("-1");
					ops.Push('*');
				} else {
					output.Add(num);
					expectOperand = false;
				}
			} else if (c == 'w' || c == 'h') {
				output.Add(c.ToString());
				expectOperand = false;
			} else if (c == '(') {
				ops.Push(c);
				expectOperand = true;
			} else if (c == ')') {
				while (ops.Count > 0 && ops.Peek() != '(') output.Add(ops.Pop().ToString());
				if (ops.Count > 0) ops.Pop();
				expectOperand = false;
			} else {
				while (ops.Count > 0 && ops.Peek() != '(' && Rank(ops.Peek()) >= Rank(c)) output.Add(ops.Pop().ToString());
				ops.Push(c);
				expectOperand = true;
			}
		}
		while (ops.Count > 0) output.Add(ops.Pop().ToString());
		stack = output;
	}

	public void CalcValues() {
		if (stack == null) {
			return;
		}
		float w = Screen.width;
		float h = Screen.height;
		UIRoot root = NGUITools.GetRoot(gameObject).GetComponent<UIRoot>();
		if (root != null) {
			w = root.GetFixedWidth();
			h = root.activeHeight;
		}
		Stack<float> values = new Stack<float>();
		foreach (string token in stack) {
			if (token == "w") {
				values.Push(w);
			} else if (token == "h") {
				values.Push(h);
			} else if (token.Length == 1 && Rank(token[0]) > 0) {
				float b = values.Pop();
				float a = values.Pop();
				values.Push(token == "+" ? a + b : token == "-" ? a - b : token == "*" ? a * b : a / b);
			} else {
				values.Push(float.Parse(token, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		Vector3 p = transform.localPosition;
		p.x = values.Pop();
		transform.localPosition = p;
	}

	static int Rank(char op) {
		return op == '+' || op == '-' ? 1 : op == '*' || op == '/' ? 2 : 0;
	}
}
