Ending 14
end()
