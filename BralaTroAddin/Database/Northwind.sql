-- The Northwind sample catalog that the add-in's DatabaseConfiguration names, in T-SQL batches
-- separated by GO, as the SQL Server stand-in (stubs/SqlServer) serves it. sp_SelectByIdList gives
-- the rows of the SQL Server Xml pane, whose columns are named like the dashboard's controls.
CREATE TABLE dbo.Projects (Id INT PRIMARY KEY, [Project Name] NVARCHAR(50), Budget INT, Status NVARCHAR(20), Notes NVARCHAR(200));
INSERT INTO dbo.Projects VALUES
  (1, N'Website Redesign', 12000, N'In Progress', N'Design review next week.'),
  (2, N'Intranet', 8000, N'Not Started', N'Waits for the new servers.'),
  (3, N'Mobile App', 20000, N'Completed', N'Released in March.');
GO
CREATE VIEW dbo.ProjectBudgets AS SELECT Id, [Project Name], Budget, Status FROM dbo.Projects
GO
CREATE PROCEDURE dbo.sp_SelectByIdList AS
SELECT [Project Name], Budget, Status, Notes FROM dbo.Projects ORDER BY Id
GO
CREATE LOGIN budget WITH PASSWORD = 'Budget-2026'
GO
