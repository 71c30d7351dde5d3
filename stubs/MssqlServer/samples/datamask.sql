-- Stand-in for SQL Server: sample database for trying MSSQL.DataMask. It holds three related
-- tables with a primary key, foreign keys, a unique key and checks, and rows of varied types to
-- mask. Run it with the stand-in (or with SQL Server itself):
--   dotnet run --project stubs/MssqlServer -- stubs/MssqlServer/samples/datamask.sql
CREATE DATABASE MaskSample
GO
USE MaskSample
GO

CREATE TABLE dbo.Customers
(
    CustomerId      int IDENTITY(1,1) NOT NULL,
    FirstName       varchar(50)     NOT NULL,
    LastName        nvarchar(50)    NOT NULL,
    Email           varchar(100)    NOT NULL,
    CountryCode     char(2)         NOT NULL,
    Phone           varchar(20)     NULL,
    City            nvarchar(60)    NULL,
    BirthDate       date            NULL,
    CreatedAt       datetime        NOT NULL CONSTRAINT DF_Customers_CreatedAt DEFAULT (GETDATE()),
    CreditLimit     money           NULL,
    LoyaltyPoints   int             NOT NULL CONSTRAINT DF_Customers_LoyaltyPoints DEFAULT (0),
    Notes           text            NULL,
    Biography       varchar(max)    NULL,
    CONSTRAINT PK_Customers PRIMARY KEY (CustomerId),
    CONSTRAINT UQ_Customers_Email UNIQUE (Email)
)
GO

CREATE TABLE dbo.Products
(
    ProductCode     char(8)         NOT NULL CONSTRAINT PK_Products PRIMARY KEY,
    Name            nvarchar(100)   NOT NULL,
    UnitPrice       smallmoney      NOT NULL,
    Weight          real            NULL,
    StockLevel      smallint        NOT NULL,
    Description     ntext           NULL
)
GO

CREATE TABLE dbo.Orders
(
    OrderId         int IDENTITY(1000,1) NOT NULL CONSTRAINT PK_Orders PRIMARY KEY,
    CustomerId      int             NOT NULL,
    ProductCode     char(8)         NOT NULL,
    OrderNumber     varchar(20)     NOT NULL,
    OrderDate       datetime        NOT NULL,
    ShipDate        smalldatetime   NULL,
    Quantity        smallint        NOT NULL CONSTRAINT CK_Orders_Quantity CHECK (Quantity > 0),
    Priority        tinyint         NOT NULL,
    Amount          decimal(10,2)   NOT NULL,
    Discount        float           NULL,
    TrackingNumber  bigint          NULL,
    Comment         nvarchar(200)   NULL,
    CONSTRAINT FK_Orders_Customers FOREIGN KEY (CustomerId) REFERENCES dbo.Customers (CustomerId),
    CONSTRAINT CK_Orders_Amount CHECK (Amount >= 0)
)
GO

ALTER TABLE dbo.Orders ADD CONSTRAINT FK_Orders_Products FOREIGN KEY (ProductCode) REFERENCES dbo.Products (ProductCode)
GO

INSERT INTO dbo.Customers (FirstName, LastName, Email, CountryCode, Phone, City, BirthDate, CreatedAt, CreditLimit, LoyaltyPoints, Notes, Biography)
VALUES
    ('Alice',   N'Anderson',  'alice.anderson@example.com',  'US', '555-0101', N'Springfield', '1980-03-14', '2019-01-05 09:15:00', 5000.00,  120, 'Prefers e-mail contact.', 'Alice has been a customer since 2019 and orders mostly office supplies.'),
    ('Bob',     N'Brown',     'bob.brown@example.com',       'US', '555-0102', N'Riverside',   '1975-07-30', '2019-02-11 14:02:10', 2500.00,  45,  NULL, NULL),
    ('Carla',   N'Castillo',  'carla.castillo@example.org',  'MX', NULL,       N'Monterrey',   '1990-11-02', '2019-03-22 08:45:33', 1200.50,  300, 'VIP since 2020.', 'Carla runs a small bakery.'),
    ('Dieter',  N'Müller',    'dieter.mueller@example.de',   'DE', '+49 30 1234567', N'Berlin', '1968-05-19', '2019-04-01 17:30:00', 8000.00, 0, NULL, 'Dieter buys in bulk twice a year.'),
    ('Emma',    N'Evans',     'emma.evans@example.co.uk',    'GB', '020 7946 0001', N'London',  NULL,         '2019-06-18 11:11:11', NULL,     15,  'Call before delivery.', NULL),
    ('François', N'Dupont',   'francois.dupont@example.fr',  'FR', '01 23 45 67 89', N'Paris',  '1985-09-09', '2019-08-30 10:00:00', 3000.00,  77,  NULL, 'François asked for invoices in French.'),
    ('Grace',   N'Green',     'grace.green@example.com',     'US', '555-0107', N'Fairview',    '1999-12-31', '2020-01-01 00:00:00', 750.25,   5,   'New customer.', NULL),
    ('Hiro',    N'Tanaka',    'hiro.tanaka@example.jp',      'JP', '03-1234-5678', N'Tokyo',   '1972-04-04', '2020-02-29 23:59:59', 10000.00, 999, NULL, 'Hiro imports stationery.'),
    ('Ingrid',  N'Ivarsson',  'ingrid.ivarsson@example.se',  'SE', NULL,       N'Göteborg',    '1988-08-08', '2020-05-05 05:05:05', 1500.00,  60,  'Returns are rare.', NULL),
    ('Jamal',   N'Jones',     'jamal.jones@example.com',     'US', '555-0110', NULL,           '1993-01-21', '2020-07-14 16:20:00', 2200.00,  33,  NULL, NULL),
    ('Kim',     N'Kowalski',  'kim.kowalski@example.pl',     'PL', '+48 22 123 45 67', N'Warszawa', '1979-10-10', '2020-09-09 09:09:09', 0.00, 0, NULL, 'Kim pays in advance.'),
    ('Liam',    N'O''Brien',  'liam.obrien@example.ie',      'IE', '01 555 0112', N'Dublin',   '1982-02-17', '2021-03-17 12:00:00', 4100.75,  210, 'Apostrophe in the name.', NULL),
    ('Mia',     N'Martinez',  'mia.martinez@example.es',     'ES', '91 555 01 13', N'Madrid',  NULL,         '2021-06-01 08:30:00', NULL,     0,   NULL, 'Mia orders samples only.'),
    ('Noah',    N'Nakamura',  'noah.nakamura@example.com',   'US', '555-0114', N'Oakland',     '2001-06-25', '2022-11-11 11:11:00', 600.00,   12,  NULL, NULL)
GO

INSERT INTO dbo.Products (ProductCode, Name, UnitPrice, Weight, StockLevel, Description)
VALUES
    ('PEN-0001', N'Ballpoint pen, blue',      0.89,   0.015,  1200, N'Pack of one blue ballpoint pen.'),
    ('PEN-0002', N'Ballpoint pen, black',     0.89,   0.015,  980,  NULL),
    ('PAP-A4-5', N'Copy paper A4, 500 sheets', 5.49,  2.5,    300,  N'80 g/m², bright white.'),
    ('PAP-A3-5', N'Copy paper A3, 500 sheets', 10.99, 5.0,    45,   NULL),
    ('STP-0010', N'Stapler, 10 sheets',       7.25,   0.35,   60,   N'Metal stapler with rubber base.'),
    ('STP-0025', N'Stapler, 25 sheets',       14.90,  0.8,    25,   NULL),
    ('NTB-A5-L', N'Notebook A5, lined',       2.35,   0.2,    500,  N'96 pages, lined.'),
    ('NTB-A5-D', N'Notebook A5, dotted',      2.45,   0.2,    410,  NULL),
    ('MRK-0004', N'Whiteboard markers (4)',   6.80,   0.12,   150,  N'Assorted colours.'),
    ('FLD-0100', N'Folders, 100 pack',        19.95,  3.1,    0,    N'Out of stock until spring.'),
    ('CAL-2024', N'Desk calendar',            8.50,   NULL,   75,   NULL),
    ('TAP-0019', N'Adhesive tape 19 mm',      1.10,   0.05,   640,  NULL)
GO

INSERT INTO dbo.Orders (CustomerId, ProductCode, OrderNumber, OrderDate, ShipDate, Quantity, Priority, Amount, Discount, TrackingNumber, Comment)
VALUES
    (1,  'PEN-0001', 'SO-2019-0001', '2019-01-10 10:00:00',     '2019-01-12 08:00', 100, 1, 89.00,   0.05,  9400100000000001, N'First order'),
    (1,  'PAP-A4-5', 'SO-2019-0002', '2019-02-14 15:45:30.120', '2019-02-15 09:30', 10,  2, 54.90,   NULL,  9400100000000002, NULL),
    (2,  'STP-0010', 'SO-2019-0003', '2019-03-01 09:12:00',     NULL,               2,   3, 14.50,   0.1,   NULL,             N'Gift wrap'),
    (3,  'NTB-A5-L', 'SO-2019-0004', '2019-04-18 13:00:00',     '2019-04-20 10:00', 25,  1, 58.75,   0.15,  9400100000000004, NULL),
    (4,  'PAP-A3-5', 'SO-2019-0005', '2019-05-05 08:00:00',     '2019-05-06 07:45', 40,  5, 439.60,  0.2,   9400100000000005, N'Bulk order'),
    (4,  'FLD-0100', 'SO-2019-0006', '2019-06-30 17:59:59.997', '2019-07-02 12:00', 3,   4, 59.85,   NULL,  9400100000000006, NULL),
    (5,  'MRK-0004', 'SO-2019-0007', '2019-07-07 07:07:07',     '2019-07-08 07:07', 6,   2, 40.80,   0,     NULL,             N'Leave at the door'),
    (6,  'CAL-2024', 'SO-2019-0008', '2019-09-15 11:30:00',     '2019-09-16 16:00', 1,   3, 8.50,    NULL,  9400100000000008, N'Facture en français'),
    (7,  'TAP-0019', 'SO-2020-0009', '2020-01-02 10:10:10',     '2020-01-03 10:10', 12,  1, 13.20,   0.05,  9400100000000009, NULL),
    (8,  'PEN-0002', 'SO-2020-0010', '2020-03-03 03:03:03',     '2020-03-05 14:00', 500, 5, 445.00,  0.25,  9400100000000010, N'Ship by sea'),
    (8,  'STP-0025', 'SO-2020-0011', '2020-03-03 03:04:00',     NULL,               20,  5, 298.00,  0.25,  NULL,             NULL),
    (9,  'NTB-A5-D', 'SO-2020-0012', '2020-05-20 20:20:20',     '2020-05-22 09:00', 8,   2, 19.60,   NULL,  9400100000000012, NULL),
    (10, 'PAP-A4-5', 'SO-2020-0013', '2020-08-08 08:08:08',     '2020-08-10 10:00', 5,   1, 27.45,   0,     9400100000000013, N'Repeat order'),
    (12, 'MRK-0004', 'SO-2021-0014', '2021-03-18 09:00:00',     '2021-03-19 09:00', 2,   3, 13.60,   0.1,   9400100000000014, NULL),
    (14, 'PEN-0001', 'SO-2022-0015', '2022-11-12 12:12:12',     NULL,               50,  2, 44.50,   NULL,  NULL,             N'Awaiting stock')
GO
