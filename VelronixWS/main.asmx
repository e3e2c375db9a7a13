<%@ WebService Language="C#" CodeBehind="src/main.asmx.cs" Class="VelronixWS.main" %>
