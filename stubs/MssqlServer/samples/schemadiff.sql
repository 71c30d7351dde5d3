-- Sample databases for MSSQL.SchemaDiff, loaded by the SQL Server stand-in (stubs/MssqlServer).
-- SchemaLeft and SchemaRight agree in most objects and differ in every kind: a table, column,
-- key, constraint, trigger, index, view, synonym, procedure, function, user and role that is
-- missing on one side or changed.
CREATE DATABASE [SchemaLeft];
GO
USE [SchemaLeft];
GO
CREATE TABLE dbo.Region (
    RegionId int NOT NULL CONSTRAINT PK_Region PRIMARY KEY,
    RegionName varchar(50) NOT NULL
);
CREATE TABLE dbo.Customer (
    CustomerId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Customer PRIMARY KEY,
    FirstName nvarchar(50) NOT NULL,
    MiddleName nvarchar(50) NULL,
    LastName nvarchar(50) NOT NULL,
    Email varchar(100) NULL,
    Phone varchar(20) NULL,
    RegionId int NULL CONSTRAINT FK_Customer_Region REFERENCES dbo.Region (RegionId),
    CreatedOn datetime NOT NULL CONSTRAINT DF_Customer_CreatedOn DEFAULT (getdate())
);
CREATE TABLE dbo.Product (
    ProductId int NOT NULL CONSTRAINT PK_Product PRIMARY KEY NONCLUSTERED,
    ProductName varchar(100) NOT NULL,
    Price money NOT NULL CONSTRAINT CK_Product_Price CHECK (Price >= 0),
    Category varchar(30) NULL
);
CREATE CLUSTERED INDEX IX_Product_Name ON dbo.Product (ProductName);
CREATE TABLE dbo.Orders (
    OrderId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Orders PRIMARY KEY,
    CustomerId int NOT NULL CONSTRAINT FK_Orders_Customer REFERENCES dbo.Customer (CustomerId),
    ProductId int NOT NULL,
    Quantity smallint NOT NULL CONSTRAINT CK_Orders_Quantity CHECK (Quantity > 0),
    OrderDate date NOT NULL
);
CREATE INDEX IX_Orders_Customer ON dbo.Orders (CustomerId, OrderDate DESC);
CREATE TABLE dbo.AuditLog (
    AuditId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_AuditLog PRIMARY KEY,
    Message nvarchar(400) NOT NULL,
    LoggedOn datetime NOT NULL CONSTRAINT DF_AuditLog_LoggedOn DEFAULT (getdate())
);
GO
CREATE TRIGGER dbo.trg_Orders_Insert ON dbo.Orders
AFTER INSERT
AS
BEGIN
    SET NOCOUNT ON;
    -- Orders are checked once
    UPDATE dbo.Orders SET Quantity = Quantity
    WHERE OrderId IN (SELECT OrderId FROM inserted);
END
GO
CREATE VIEW dbo.vw_CustomerOrders
AS
SELECT c.CustomerId, c.LastName, o.OrderId, o.OrderDate
FROM dbo.Customer AS c
    INNER JOIN dbo.Orders AS o ON o.CustomerId = c.CustomerId
GO
CREATE VIEW dbo.vw_ProductList
AS
SELECT ProductId, ProductName, Price
FROM dbo.Product
GO
CREATE VIEW dbo.vw_Regions
AS
SELECT RegionId, RegionName FROM dbo.Region
GO
CREATE SYNONYM dbo.Clients FOR dbo.Customer;
CREATE SYNONYM dbo.Goods FOR dbo.Product;
GO
CREATE PROCEDURE dbo.usp_GetCustomer
    @CustomerId int
AS
BEGIN
    SELECT CustomerId, FirstName, LastName, Email
    FROM dbo.Customer
    WHERE CustomerId = @CustomerId;
END
GO
CREATE PROCEDURE dbo.usp_AddOrder
    @CustomerId int,
    @ProductId int,
    @Quantity smallint
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO dbo.Orders (CustomerId, ProductId, Quantity, OrderDate)
    VALUES (@CustomerId, @ProductId, @Quantity, GETDATE());
END
GO
CREATE FUNCTION dbo.fn_FullName (@FirstName nvarchar(50), @LastName nvarchar(50))
RETURNS nvarchar(101)
AS
BEGIN
    RETURN @FirstName + N' ' + @LastName;
END
GO
CREATE FUNCTION dbo.fn_PriceWithTax (@Price money)
RETURNS money
AS
BEGIN
    RETURN @Price * 1.19;
END
GO
CREATE FUNCTION dbo.fn_OrdersOf (@CustomerId int)
RETURNS TABLE
AS
RETURN (SELECT OrderId, OrderDate FROM dbo.Orders WHERE CustomerId = @CustomerId)
GO
CREATE USER app_reader WITHOUT LOGIN WITH DEFAULT_SCHEMA = dbo;
CREATE USER app_writer WITHOUT LOGIN WITH DEFAULT_SCHEMA = dbo;
CREATE USER app_auditor WITHOUT LOGIN;
CREATE ROLE readers AUTHORIZATION dbo;
GO
CREATE DATABASE [SchemaRight];
GO
USE [SchemaRight];
GO
-- Region has no primary key here; its unique index is the key Customer's foreign key refers to.
CREATE TABLE dbo.Region (
    RegionId int NOT NULL,
    RegionName varchar(50) NOT NULL
);
CREATE UNIQUE INDEX UX_Region_RegionId ON dbo.Region (RegionId);
CREATE TABLE dbo.Customer (
    CustomerId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Customer PRIMARY KEY,
    FirstName nvarchar(50) NOT NULL,
    LastName nvarchar(50) NOT NULL,
    Email varchar(100) NULL,
    Phone varchar(30) NOT NULL,
    RegionId int NULL CONSTRAINT FK_Customer_Region REFERENCES dbo.Region (RegionId),
    CreatedOn datetime NOT NULL CONSTRAINT DF_Customer_CreatedOn DEFAULT (getdate())
);
CREATE TABLE dbo.Product (
    ProductId int NOT NULL CONSTRAINT PK_Product PRIMARY KEY NONCLUSTERED,
    ProductName varchar(100) NOT NULL,
    Price money NOT NULL CONSTRAINT CK_Product_Price CHECK (Price > 0),
    Weight decimal(8,2) NULL,
    Category varchar(30) NULL CONSTRAINT DF_Product_Category DEFAULT ('General')
);
CREATE CLUSTERED INDEX IX_Product_Name ON dbo.Product (ProductName);
CREATE TABLE dbo.Orders (
    OrderId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Orders PRIMARY KEY,
    CustomerId int NOT NULL CONSTRAINT FK_Orders_Customer REFERENCES dbo.Customer (CustomerId),
    ProductId int NOT NULL CONSTRAINT FK_Orders_Product REFERENCES dbo.Product (ProductId),
    Quantity smallint NOT NULL CONSTRAINT CK_Orders_Quantity CHECK (Quantity > 0),
    OrderDate date NOT NULL
);
CREATE INDEX IX_Orders_Customer ON dbo.Orders (CustomerId, OrderDate DESC);
CREATE TABLE dbo.Supplier (
    SupplierId int NOT NULL CONSTRAINT PK_Supplier PRIMARY KEY,
    SupplierName varchar(100) NOT NULL CONSTRAINT UQ_Supplier_Name UNIQUE
);
CREATE UNIQUE INDEX IX_Customer_Email ON dbo.Customer (Email);
GO
CREATE TRIGGER dbo.trg_Orders_Insert ON dbo.Orders
AFTER INSERT
AS
BEGIN
    SET NOCOUNT ON;
    -- Orders are checked twice, the second time for the audit
    UPDATE dbo.Orders SET Quantity = Quantity
    WHERE OrderId IN (SELECT OrderId FROM inserted);
END
GO
CREATE VIEW dbo.vw_CustomerOrders
AS
SELECT c.CustomerId, c.LastName, o.OrderId, o.OrderDate
FROM dbo.Customer AS c
    INNER JOIN dbo.Orders AS o ON o.CustomerId = c.CustomerId
GO
CREATE VIEW dbo.vw_ProductList
AS
SELECT ProductId, ProductName, Price, Category
FROM dbo.Product
GO
CREATE SYNONYM dbo.Clients FOR dbo.Customer;
CREATE SYNONYM dbo.Goods FOR dbo.vw_ProductList;
GO
CREATE PROCEDURE dbo.usp_GetCustomer
    @CustomerId int
AS
BEGIN
    SELECT CustomerId, FirstName, LastName, Email
    FROM dbo.Customer
    WHERE CustomerId = @CustomerId;
END
GO
CREATE PROCEDURE dbo.usp_AddOrder
    @CustomerId int,
    @ProductId int,
    @Quantity smallint
AS
BEGIN
    SET NOCOUNT ON;
    IF @Quantity <= 0
        RETURN;
    INSERT INTO dbo.Orders (CustomerId, ProductId, Quantity, OrderDate)
    VALUES (@CustomerId, @ProductId, @Quantity, GETDATE());
END
GO
CREATE PROCEDURE dbo.usp_ListSuppliers
AS
    SELECT SupplierId, SupplierName FROM dbo.Supplier ORDER BY SupplierName;
GO
CREATE FUNCTION dbo.fn_FullName (@FirstName nvarchar(50), @LastName nvarchar(50))
RETURNS nvarchar(101)
AS
BEGIN
    RETURN @FirstName + N' ' + @LastName;
END
GO
CREATE FUNCTION dbo.fn_PriceWithTax (@Price money)
RETURNS money
AS
BEGIN
    RETURN @Price * 1.21;
END
GO
CREATE USER app_reader WITHOUT LOGIN WITH DEFAULT_SCHEMA = dbo;
CREATE USER app_writer WITHOUT LOGIN WITH DEFAULT_SCHEMA = guest;
CREATE ROLE readers AUTHORIZATION dbo;
CREATE ROLE auditors AUTHORIZATION dbo;
GO
