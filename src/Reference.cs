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

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="WebService1Soap")]
[System.ServiceModel.XmlSerializerFormatAttribute()]
public interface WebService1Soap {
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetTop10", ReplyAction="*")]
    Account[] GetTop10(string key);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetMyRank", ReplyAction="*")]
    string GetMyRank(string username, string uniqeId, string key);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetMyScore", ReplyAction="*")]
    string GetMyScore(string username, string uniqeId, string key);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/UserUpPnt", ReplyAction="*")]
    bool UserUpPnt(string username, string uniqeId, string score);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Usersub", ReplyAction="*")]
    bool Usersub(string username, string uniqeId, string score);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/UseRem", ReplyAction="*")]
    bool UseRem(string username, string uniqeId, string key);
}

/// <remarks/>
/// <summary>
/// The address comes from SNIPER_WEBSERVICE_URL; by default the web service stand-in on this machine.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
public partial class WebService1 : System.ServiceModel.ClientBase<WebService1Soap>, WebService1Soap {
    
    public const string ADDRESS_VARIABLE = "SNIPER_WEBSERVICE_URL";
    
    public const string DEFAULT_ADDRESS = "http://127.0.0.1:5080/WebService1.asmx";
    
    public static string ServiceAddress {
        get {
            return System.Environment.GetEnvironmentVariable(ADDRESS_VARIABLE) ?? DEFAULT_ADDRESS;
        }
    }
    
    /// <remarks/>
    public WebService1() : 
            base(new System.ServiceModel.BasicHttpBinding(), new System.ServiceModel.EndpointAddress(ServiceAddress)) {
    }
    
    /// <remarks/>
    public Account[] GetTop10(string key) {
        return base.Channel.GetTop10(key);
    }
    
    /// <remarks/>
    public string GetMyRank(string username, string uniqeId, string key) {
        return base.Channel.GetMyRank(username, uniqeId, key);
    }
    
    /// <remarks/>
    public string GetMyScore(string username, string uniqeId, string key) {
        return base.Channel.GetMyScore(username, uniqeId, key);
    }
    
    /// <remarks/>
    public bool UserUpPnt(string username, string uniqeId, string score) {
        return base.Channel.UserUpPnt(username, uniqeId, score);
    }
    
    /// <remarks/>
    public bool Usersub(string username, string uniqeId, string score) {
        return base.Channel.Usersub(username, uniqeId, score);
    }
    
    /// <remarks/>
    public bool UseRem(string username, string uniqeId, string key) {
        return base.Channel.UseRem(username, uniqeId, key);
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class Account {
    
    private string nameField;
    
    private string scoreField;
    
    /// <remarks/>
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    /// <remarks/>
    public string Score {
        get {
            return this.scoreField;
        }
        set {
            this.scoreField = value;
        }
    }
}

/// <summary>
/// What the asynchronous calls' handlers would be handed. The game makes its calls synchronously,
/// so these carry nothing.
/// </summary>
public class GetTop10CompletedEventArgs : System.EventArgs {
}

public class GetMyRankCompletedEventArgs : System.EventArgs {
}

public class GetMyScoreCompletedEventArgs : System.EventArgs {
}

public class UserUpPntCompletedEventArgs : System.EventArgs {
}

public class UsersubCompletedEventArgs : System.EventArgs {
}

public class UseRemCompletedEventArgs : System.EventArgs {
}
