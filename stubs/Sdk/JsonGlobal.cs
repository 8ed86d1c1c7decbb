// 替身: LitJson 在游戏程序集里全局可见（src/Assembly-CSharp/*Control.cs 不写 using LitJson 就用 JsonData、JsonMapper）。
global using LitJson;
