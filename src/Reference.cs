[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
public delegate void GetTop10CompletedEventHandler(object sender, GetTop10CompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
public delegate void GetMyRankCompletedEventHandler(object sender, GetMyRankCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
public delegate void GetMyScoreCompletedEventHandler(object sender, GetMyScoreCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
public delegate void UserUpPntCompletedEventHandler(object sender, UserUpPntCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
public delegate void UsersubCompletedEventHandler(object sender, UsersubCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
public delegate void UseRemCompletedEventHandler(object sender, UseRemCompletedEventArgs e);
