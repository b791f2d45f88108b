<%@ WebHandler Language="C#" CodeBehind="Export.ashx.cs" Class="WebAppDp.Handlers.Export" %>
