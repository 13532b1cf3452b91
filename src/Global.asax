<%@ Application Codebehind="Global.asax.cs" Inherits="GalleTra.MvcApplication" Language="C#" %>
