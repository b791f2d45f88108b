-- Database schema of the Data part (T-SQL, SQL Server): one table a model in Data.Models.

CREATE TABLE [Address] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [Street] NVARCHAR(MAX) NULL,
    [Cp] NVARCHAR(MAX) NULL,
    [City] NVARCHAR(MAX) NULL,
    [Psc] NVARCHAR(MAX) NULL
);

CREATE TABLE [Contact] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [Email] NVARCHAR(MAX) NULL,
    [PhoneNumber] NVARCHAR(MAX) NULL,
    [Fax] NVARCHAR(MAX) NULL
);

CREATE TABLE [Company] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Ico] BIGINT NOT NULL,
    [Dic] BIGINT NOT NULL,
    [AdderessId] BIGINT NOT NULL,
    [ContactId] BIGINT NOT NULL
);

CREATE TABLE [User] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [UserName] NVARCHAR(MAX) NULL,
    [Password] NVARCHAR(MAX) NULL,
    [Name] NVARCHAR(MAX) NULL,
    [LastName] NVARCHAR(MAX) NULL,
    [Role] INT NOT NULL,
    [Counter] INT NOT NULL,
    [CompanyId] BIGINT NOT NULL,
    [AddressId] BIGINT NOT NULL,
    [ContactId] BIGINT NOT NULL
);

CREATE TABLE [BankAccount] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [NumberPrefix] NVARCHAR(MAX) NULL,
    [Number] NVARCHAR(MAX) NULL,
    [BankCode] NVARCHAR(MAX) NULL,
    [IBAN] NVARCHAR(MAX) NULL,
    [SWIFT] NVARCHAR(MAX) NULL,
    [IsForeign] BIT NOT NULL
);

CREATE TABLE [Vendor] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Ico] BIGINT NOT NULL,
    [Dic] BIGINT NOT NULL,
    [AddressId] BIGINT NOT NULL,
    [ContactId] BIGINT NOT NULL,
    [BankAccountId] BIGINT NOT NULL,
    [Production] BIT NOT NULL
);

CREATE TABLE [BankTransaction] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [BankAccountNumber] NVARCHAR(MAX) NULL,
    [VariableSym] NVARCHAR(MAX) NULL,
    [ConstSym] NVARCHAR(MAX) NULL,
    [SpecSym] NVARCHAR(MAX) NULL
);

CREATE TABLE [Invoice] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [InvoiceNumber] INT NOT NULL,
    [InvoiceType] INT NOT NULL,
    [VendorId] BIGINT NOT NULL,
    [CustomerId] BIGINT NOT NULL,
    [BankTransactionId] BIGINT NOT NULL,
    [InvoiceItemsCSV] NVARCHAR(MAX) NULL,
    [TotalCost] REAL NOT NULL,
    [PayType] BIT NOT NULL,
    [PayState] BIT NOT NULL,
    [PayDate] DATETIMEOFFSET NULL
);

CREATE TABLE [BusinessRecord] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [CategoryId] INT NOT NULL,
    [MeasureId] INT NOT NULL,
    [Price] REAL NOT NULL,
    [Quantity] REAL NOT NULL,
    [StockItemId] BIGINT NOT NULL,
    [VendorId] BIGINT NOT NULL,
    [HarvestedItemId] BIGINT NOT NULL,
    [Income] BIT NOT NULL
);

CREATE TABLE [SoilBlock] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [IdentificationNumber] NVARCHAR(MAX) NULL,
    [Area] REAL NOT NULL,
    [N] REAL NOT NULL,
    [S] REAL NOT NULL,
    [P] REAL NOT NULL,
    [K] REAL NOT NULL
);

CREATE TABLE [PartSoilBlock] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [SoilBlockId] BIGINT NOT NULL,
    [MarketingYear] BIGINT NOT NULL,
    [Description] NVARCHAR(MAX) NULL,
    [Area] REAL NOT NULL
);

CREATE TABLE [Crop] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [N] REAL NOT NULL,
    [S] REAL NOT NULL,
    [P] REAL NOT NULL,
    [K] REAL NOT NULL
);

CREATE TABLE [CropRotationPlan] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [PartSoilBlockId] BIGINT NOT NULL,
    [CropId] BIGINT NOT NULL,
    [Description] NVARCHAR(MAX) NULL,
    [AverageYield] REAL NOT NULL,
    [Costs] REAL NOT NULL,
    [RealCost] REAL NOT NULL,
    [HarvestedStatus] BIT NOT NULL,
    [HarvestedQuantity] REAL NOT NULL,
    [DateChange] DATETIMEOFFSET NULL
);

CREATE TABLE [CostPlan] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CrpId] BIGINT NOT NULL,
    [WorkId] BIGINT NOT NULL,
    [MachineryId] BIGINT NOT NULL,
    [StockItemId] BIGINT NOT NULL,
    [FuelId] BIGINT NOT NULL,
    [Dosage] REAL NOT NULL,
    [Quantiy] REAL NOT NULL,
    [N] REAL NOT NULL,
    [S] REAL NOT NULL,
    [P] REAL NOT NULL,
    [K] REAL NOT NULL,
    [AnticipatedCosts] REAL NOT NULL,
    [ActualCosts] REAL NOT NULL,
    [Status] BIT NOT NULL,
    [DateCreate] DATETIMEOFFSET NULL,
    [DateApplication] DATETIMEOFFSET NULL
);

CREATE TABLE [CropItem] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [CropId] BIGINT NOT NULL,
    [CropRotationPlanId] BIGINT NOT NULL,
    [Quantity] REAL NOT NULL,
    [DateHarvested] DATETIMEOFFSET NULL
);

CREATE TABLE [HarvestedCrop] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [CropId] BIGINT NOT NULL,
    [Quantity] REAL NOT NULL,
    [Cost] REAL NOT NULL,
    [DateChange] DATETIMEOFFSET NULL
);

CREATE TABLE [StockItem] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [CategoryId] INT NOT NULL,
    [MeasureId] INT NOT NULL,
    [Price] REAL NOT NULL,
    [Quantity] REAL NOT NULL,
    [Dosage] REAL NOT NULL,
    [N] REAL NOT NULL,
    [S] REAL NOT NULL,
    [P] REAL NOT NULL,
    [K] REAL NOT NULL,
    [DateChange] DATETIMEOFFSET NULL
);

CREATE TABLE [CropRelationship] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [CropId] BIGINT NOT NULL,
    [StockItemId] BIGINT NOT NULL
);

CREATE TABLE [Machinery] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [LicensePlate] NVARCHAR(MAX) NULL,
    [AvarangeConsumption] REAL NOT NULL,
    [Hours] REAL NOT NULL
);

CREATE TABLE [WorkCategory] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [CompanyId] BIGINT NOT NULL,
    [Name] NVARCHAR(MAX) NULL,
    [Description] NVARCHAR(MAX) NULL,
    [Price] REAL NOT NULL,
    [AverageConsumption] REAL NOT NULL
);

CREATE TABLE [WcatToMachine] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL,
    [WorkId] BIGINT NOT NULL,
    [MachineId] BIGINT NOT NULL,
    [AverageConsumption] REAL NOT NULL
);

CREATE TABLE [Warehouse] (
    [Id] BIGINT IDENTITY(1,1) PRIMARY KEY,
    [CreatedAt] DATETIMEOFFSET NULL
);
